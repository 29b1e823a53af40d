using BLL.Helpers;
using Common.Enums;
using DAL.Entities;

namespace Web.Tests;

public static class TestData
{
    /// <summary>A user stored the way the program stores one, with the salt of src/appsettings.json.</summary>
    public static User User(string email, string password, Role role) => new()
    {
        FirstName = "First", LastName = "Last", Email = email, Role = role, Status = UserStatus.Active,
        PasswordHash = PasswordHelper.HashPassword(password, "change-this-global-salt")
    };
}
