/*
 * Equipment as the API returns it, with CreateTime in Unix seconds and the names of its attached
 * files.
 */
namespace Web.Models.API.Equipments;

public class EquipmentVM
{
    public int Id { get; set; }
    public string Title { get; set; }
    public string? Description { get; set; }
    public string? Comment { get; set; }
    public long CreateTime { get; set; }
    public int FlatId { get; set; }
    public List<string> FileNames { get; set; } = new List<string>();
}
