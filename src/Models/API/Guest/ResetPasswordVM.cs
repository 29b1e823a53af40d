/*
 * Requests a password reset. Email must be present and must pass the EmailAddress format check.
 */
using System.ComponentModel.DataAnnotations;

namespace Web.Models.API.Guest
{
    public class ResetPasswordVM
    {
        [Required]
        [EmailAddress]
        public string Email { get; set; }
    }
}
