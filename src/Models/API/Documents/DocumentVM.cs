/*
 * A document as the API returns it. CreateTime is in Unix seconds, and FileNames lists the
 * attached files and is empty by default.
 */
namespace Web.Models.API.Documents;

public class DocumentVM
{
    public int Id { get; set; }
    public string Title { get; set; }
    public string? Description { get; set; }
    public string? Comment { get; set; }
    public long CreateTime { get; set; }
    public List<string> FileNames { get; set; } = new List<string>();
}
