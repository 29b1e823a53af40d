/*
 * Minimal user view holding the id and the role.
 */
namespace Web.Models.API.Users;

public class UserVM
{
    public int Id { get; set; }
    public Role Role { get; set; }
}
