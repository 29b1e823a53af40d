/*
 * Form input for adding equipment to a flat: a required title, optional texts, the flat id and any
 * uploaded files.
 */
using Microsoft.AspNetCore.Http;
using System.ComponentModel.DataAnnotations;

namespace Web.Models.API.Equipments
{
    public class EquipmentCreateVM
    {
        [Required]
        public string Title { get; set; }
        public string? Description { get; set; }
        public string? Comment { get; set; }
        [Required]
        public int FlatId { get; set; }
        public List<IFormFile>? Files { get; set; }
    }
}
