/*
 * Input for creating a staff user; EmployeeService replaces the received PasswordHash with a
 * salted hash before storing, so the value given here is not saved as it is.
 */
using Common.Enums;

namespace BLL.DTO.Employees;

public class EmployeeCreateDTO
{
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public string? Position { get; set; }
    public string Email { get; set; }
    public string PhoneNumber { get; set; }
    public UserStatus Status { get; set; }
    public Role Role { get; set; }
    public string PasswordHash { get; set; }
    public string? Comment { get; set; }
}
