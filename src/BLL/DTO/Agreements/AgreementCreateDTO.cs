/*
 * Input for creating an agreement tied to a flat by FlatId; AgreementService stamps CreateTime
 * itself.
 */
namespace BLL.DTO.Agreements;

public class AgreementCreateDTO
{
    public string Title { get; set; }
    public string? Description { get; set; }
    public AgreementType Type { get; set; }
    public DateTime? StartDate { get; set; }
    public DateTime? EndDate { get; set; }
    public int FlatId { get; set; }
}
