/*
 * Equipment as returned by EquipmentService, including the FlatId it belongs to.
 */
namespace BLL.DTO.Equipment;

public class EquipmentDTO
{
    public int Id { get; set; }
    public string Title { get; set; }
    public string? Description { get; set; }
    public string? Comment { get; set; }
    public DateTime CreateTime { get; set; }
    public int FlatId { get; set; }
}
