/*
 * An item of equipment tied to one flat through FlatId, with an optional description and comment.
 */
namespace DAL.Entities;

public class Equipment
{
    public int Id { get; set; }
    public string Title { get; set; }
    public string? Description { get; set; }
    public string? Comment { get; set; }
    public DateTime CreateTime { get; set; }
    public int FlatId { get; set; }
    public Flat? Flat { get; set; }
}
