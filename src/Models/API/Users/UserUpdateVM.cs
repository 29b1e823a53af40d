/*
 * Carries only an optional new password for a user.
 */
namespace Web.Models.API.Users;

public class UserUpdateVM
{
    public string? newPassword { get; set; }
}
