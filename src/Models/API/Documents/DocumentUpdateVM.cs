/*
 * Form data for updating a document, with the same limits as creation plus a required Id that
 * chooses the document.
 */
using Microsoft.AspNetCore.Http;
using System.ComponentModel.DataAnnotations;

namespace Web.Models.API.Documents;

public class DocumentUpdateVM
{
    [Required]
    public int Id { get; set; }
    [Required]
    [StringLength(200, MinimumLength = 1)]
    public string Title { get; set; }
    [StringLength(2000)]
    public string? Description { get; set; }
    [StringLength(2000)]
    public string? Comment { get; set; }
    /// <summary>
    /// These files are optional and may be null.
    /// </summary>
    public List<IFormFile>? Files { get; set; }
}
