/*
 * Input for adding equipment to the flat named by FlatId.
 */
namespace BLL.DTO.Equipment;

public class EquipmentCreateDTO
{
    public string Title { get; set; }
    public string? Description { get; set; }
    public string? Comment { get; set; }
    public int FlatId { get; set; }
}
