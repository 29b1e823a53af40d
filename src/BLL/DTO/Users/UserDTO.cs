/*
 * Minimal user identity, Id and Role, returned by the ILoginService login and token methods.
 */
namespace BLL.DTO.Users;

public class UserDTO
{
    public int Id { get; set; }
    public Role Role { get; set; }
}
