/*
 * User roles; Program seeds an Admin when no user has the Admin role.
 */
namespace DAL.Entities.Enums;

public enum Role
{
    Admin,
    Employee,
    Landlord,
    Tenant
}
