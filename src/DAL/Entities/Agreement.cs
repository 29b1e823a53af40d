/*
 * An agreement tied to one flat through FlatId. Its dates are optional, but
 * ValidationAgreementService requires both for a Temporary agreement.
 */
namespace DAL.Entities;

public class Agreement
{
    public int Id { get; set; }
    public string Title { get; set; }
    public string? Description { get; set; }
    public AgreementType Type { get; set; }
    public DateTime CreateTime { get; set; }
    public DateTime? StartDate { get; set; }
    public DateTime? EndDate { get; set; }
    public int FlatId { get; set; }
    public Flat? Flat { get; set; }
}
