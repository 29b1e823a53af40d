/*
 * Input for an inspection, which needs only the flat it concerns.
 */
namespace BLL.DTO.Inspection;

public class InspectionCreateDTO
{
    public int FlatId { get; set; }
}
