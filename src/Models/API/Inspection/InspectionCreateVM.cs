/*
 * Input to create an inspection of a flat, optionally with uploaded files.
 */
using Microsoft.AspNetCore.Http;
using System.ComponentModel.DataAnnotations;

namespace Web.Models.API.Inspection
{
    public class InspectionCreateVM
    {
        [Required]
        public int FlatId { get; set; }
        public List<IFormFile>? Files { get; set; }
    }
}
