/*
 * Holds the fields to create a landlord account. Names, email, status, password and comment follow
 * the same rules as the tenant and employee create models, plus an optional account number of at
 * most 50 characters.
 */
using Common.Enums;
using System.ComponentModel.DataAnnotations;

namespace Web.Models.API.Landlords
{
    public class LandlordCreateVM
    {
        [StringLength(50, MinimumLength = 1)]
        public string FirstName { get; set; }
        [StringLength(50, MinimumLength = 1)]
        public string LastName { get; set; }
        [Required]
        [DataType(DataType.EmailAddress)]
        public string Email { get; set; }
        public string PhoneNumber { get; set; }
        [Required]
        public UserStatus Status { get; set; }
        [Required]
        [StringLength(50, MinimumLength = 1)]
        public string Password { get; set; }
        [StringLength(200)]
        public string? Comment { get; set; }
        [StringLength(50)]
        public string? AccountNumber { get; set; }
    }
}
