/*
 * Agreement as read back from AgreementService, mapped from the entity with the server-set Id and
 * CreateTime.
 */
namespace BLL.DTO.Agreements;

public class AgreementDTO
{
    public int Id { get; set; }
    public string Title { get; set; }
    public string? Description { get; set; }
    public AgreementType Type { get; set; }
    public DateTime CreateTime { get; set; }
    public DateTime? StartDate { get; set; }
    public DateTime? EndDate { get; set; }
}
