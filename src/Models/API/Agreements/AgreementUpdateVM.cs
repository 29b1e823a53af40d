/*
 * Form model for updating an agreement, where the dates are Unix seconds and either one may be
 * omitted. When Files is left out, the existing attachments stay, as the update test shows.
 */
using Microsoft.AspNetCore.Http;
using System.ComponentModel.DataAnnotations;

namespace Web.Models.API.Agreements;

public class AgreementUpdateVM
{
    [Required]
    public int Id { get; set; }
    [Required]
    public string Title { get; set; }
    public string? Description { get; set; }
    [Required]
    public AgreementType Type { get; set; }
    public long? StartDate { get; set; }
    public long? EndDate { get; set; }
    public List<IFormFile>? Files { get; set; }
}
