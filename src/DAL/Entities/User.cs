/*
 * Every account is stored in one table whatever its Role. LoginService reads Email, PasswordHash
 * and Status to log a user in, and it writes the refresh-token fields.
 */
using Common.Enums;

namespace DAL.Entities;

/// <summary>
/// Admins, employees, landlords and tenants; <see cref="Role"/> tells them apart.
/// </summary>
public class User
{
    public int Id { get; set; }
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public string? Position { get; set; }
    public string Email { get; set; }
    public string? PhoneNumber { get; set; }
    public UserStatus Status { get; set; }
    public Role Role { get; set; }
    public string PasswordHash { get; set; }
    public string? Comment { get; set; }
    public string? AccountNumber { get; set; }
    /// <summary>
    /// LoginService.UpdateRefreshToken sets this together with its expiry; it is null until the
    /// first token is issued.
    /// </summary>
    public string? RefreshToken { get; set; }
    public DateTime? RefreshTokenExpiryTime { get; set; }
    public DateTime CreateTime { get; set; }
    public DateTime UpdateTime { get; set; }
}
