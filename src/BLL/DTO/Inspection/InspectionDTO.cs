/*
 * Inspection as read: its Id, creation time and flat.
 */
namespace BLL.DTO.Inspection;

public class InspectionDTO
{
    public int Id { get; set; }
    public DateTime CreateTime { get; set; }
    public int FlatId { get; set; }
}
