/*
 * User edit input holding only an optional new password.
 */
namespace BLL.DTO.Users;

public class UserUpdateDTO
{
    public string? Password { get; set; }
}
