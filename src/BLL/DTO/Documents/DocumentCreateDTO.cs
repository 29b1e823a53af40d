/*
 * Input for creating a document; DocumentService sets CreateTime on save.
 */
namespace BLL.DTO.Documents;

public class DocumentCreateDTO
{
    public string Title { get; set; }
    public string? Description { get; set; }
    public string? Comment { get; set; }
}
