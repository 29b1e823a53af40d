/*
 * Edits a tenant picked by the required Id. It keeps the create model's rules for names, email,
 * status and comment but has no password field.
 */
using Common.Enums;
using System.ComponentModel.DataAnnotations;

namespace Web.Models.API.Tenants
{
    public class TenantUpdateVM
    {
        [Required]
        public int Id { get; set; }
        [StringLength(50, MinimumLength = 1)]
        public string FirstName { get; set; }
        [StringLength(50, MinimumLength = 1)]
        public string LastName { get; set; }
        public string PhoneNumber { get; set; }
        [Required]
        public UserStatus Status { get; set; }
        [Required]
        [DataType(DataType.EmailAddress)]
        public string Email { get; set; }
        [StringLength(200)]
        public string? Comment { get; set; }
    }
}
