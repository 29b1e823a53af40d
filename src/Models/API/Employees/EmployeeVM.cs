/*
 * Employee view of a User. CreateTime and UpdateTime are in Unix seconds, and the password hash
 * and refresh-token fields are not carried.
 */
using Common.Enums;

namespace Web.Models.API.Employees;

public class EmployeeVM
{
    public int Id { get; set; }
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public string? Position { get; set; }
    public string Email { get; set; }
    public string? PhoneNumber { get; set; }
    public UserStatus Status { get; set; }
    public Role Role { get; set; }
    public string? Comment { get; set; }
    public long CreateTime { get; set; }
    public long UpdateTime { get; set; }
}
