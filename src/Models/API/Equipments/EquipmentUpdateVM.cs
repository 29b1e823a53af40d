/*
 * Form model for editing equipment. It has no FlatId, and the tests show the stored flat link
 * survives an update.
 */
using Microsoft.AspNetCore.Http;
using System.ComponentModel.DataAnnotations;

namespace Web.Models.API.Equipments;

public class EquipmentUpdateVM
{
    [Required]
    public int Id { get; set; }
    [Required]
    public string Title { get; set; }
    public string? Description { get; set; }
    public string? Comment { get; set; }
    public List<IFormFile>? Files { get; set; }
}
