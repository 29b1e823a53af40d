/*
 * The same fields as FlatCreateVM plus the Id of the flat to change.
 */
using System.ComponentModel.DataAnnotations;

namespace Web.Models.API.Flats;

public class FlatUpdateVM : FlatCreateVM
{
    [Required]
    public int Id { get; set; }
}
