/*
 * Input for creating a tenant user with contact data, status, password field and optional comment.
 */
using Common.Enums;

namespace BLL.DTO.Tenant;

public class TenantCreateDTO
{
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public string PhoneNumber { get; set; }
    public UserStatus Status { get; set; }
    public string Email { get; set; }
    public string PasswordHash { get; set; }
    public string? Comment { get; set; }
}
