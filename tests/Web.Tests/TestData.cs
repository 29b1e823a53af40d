/*
 * Builds entities and multipart forms for the tests. The entities are stored through TestApp.Db,
 * and the forms are sent as request bodies. User hashes the password with the same salt the
 * program uses, so app.Login can sign in with the plain text.
 */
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

    /// <summary>
    /// The landlord is optional; a flat without one stays out of every landlord's list.
    /// </summary>
    public static Flat Flat(string title, User? landlord = null) => new()
    {
        Title = title, City = "Warszawa", Street = "Prosta", Building = "1", Postcode = "00-001", Landlord = landlord
    };

    /// <summary>
    /// Both dates are relative to now. A positive startDaysAgo lies in the past, and a negative
    /// endDaysAhead gives a contract that has already ended, such as 400 and -35.
    /// </summary>
    public static RentalContract Contract(Flat flat, User tenant, User employee, int startDaysAgo, int endDaysAhead) => new()
    {
        Flat = flat, Tenant = tenant, Employee = employee,
        StartDate = DateTime.UtcNow.AddDays(-startDaysAgo), EndDate = DateTime.UtcNow.AddDays(endDaysAhead)
    };

    /// <summary>
    /// Each field becomes a named string part. When a file name is given, one small fixed payload
    /// is attached under the part name "Files".
    /// </summary>
    public static MultipartFormDataContent Form(Dictionary<string, string> fields, string? fileName = null)
    {
        var form = new MultipartFormDataContent();
        foreach (var (name, value) in fields)
        {
            form.Add(new StringContent(value), name);
        }
        if (fileName != null)
        {
            form.Add(new ByteArrayContent("scan"u8.ToArray()), "Files", fileName);
        }
        return form;
    }
}
