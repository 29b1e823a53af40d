/*
 * The email and password sent to log in, both marked required.
 */
using System.ComponentModel.DataAnnotations;

namespace Web.Models.API.Guest;

public class LoginEmailVM
{
    [Required]
    public string Email { get; set; }
    [Required]
    public string Password { get; set; }
}
