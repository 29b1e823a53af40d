/*
 * Document as returned by DocumentService, with its generated Id and CreateTime.
 */
namespace BLL.DTO.Documents;

public class DocumentDTO
{
    public int Id { get; set; }
    public string Title { get; set; }
    public string? Description { get; set; }
    public string? Comment { get; set; }
    public DateTime CreateTime { get; set; }
}
