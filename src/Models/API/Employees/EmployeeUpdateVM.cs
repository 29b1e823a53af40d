/*
 * Update request for an employee. Because StringLength passes a null value, FirstName, LastName
 * and Position are optional, but when sent they must be 1 to 50 characters.
 */
using System.ComponentModel.DataAnnotations;
using Common.Enums;

namespace Web.Models.API.Employees;

public class EmployeeUpdateVM
{
    [Required]
    public int Id { get; set; }
    [StringLength(50, MinimumLength = 1)]
    public string? FirstName { get; set; }
    [StringLength(50, MinimumLength = 1)]
    public string? LastName { get; set; }
    [StringLength(50, MinimumLength = 1)]
    public string? Position { get; set; }
    /// <summary>
    /// DataType is only a format hint and does not reject a badly formed address.
    /// </summary>
    [Required]
    [DataType(DataType.EmailAddress)]
    public string Email { get; set; }
    public string? PhoneNumber { get; set; }
    [Required]
    public Role Role { get; set; } = Role.Employee;
    [Required]
    public UserStatus Status { get; set; }
    [StringLength(200)]
    public string? Comment { get; set; }
}
