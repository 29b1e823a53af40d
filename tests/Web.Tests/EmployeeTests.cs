/*
 * Drives the employee endpoints end to end through an admin client: create, list, read, partial
 * update, delete, blocking and input checks. All classes in the "app" collection share one
 * database, so each test creates its own user under a distinct email. Find looks the created
 * employee up by that email in the full list, and the id for later calls is read from there. Login
 * checks use app.Login, which posts from a fresh client with no token.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;

namespace Web.Tests;

[Collection("app")]
public class EmployeeTests(TestApp app)
{
    /// <summary>
    /// Body for Create, with status and role sent as integers. The same password is used later to
    /// prove the account can log in.
    /// </summary>
    private static object NewEmployee(string email) => new
    {
        firstName = "Ewa", lastName = "Nowak", position = "Manager", email, phoneNumber = "600100200",
        status = 0, role = (int)Role.Employee, password = "Ewa-pass1"
    };

    /// <summary>
    /// Single throws when no employee or more than one employee has the email, so every test must
    /// use an email no other test inserts.
    /// </summary>
    private static async Task<JsonElement> Find(HttpClient admin, string email)
    {
        var all = await admin.GetFromJsonAsync<JsonElement[]>("api/Employee/GetAll");
        return all!.Single(e => e.GetProperty("email").GetString() == email);
    }

    [Fact]
    public async Task Employees_are_created_listed_read_updated_and_deleted()
    {
        var admin = await app.Client();
        Assert.Equal(HttpStatusCode.OK, (await admin.PostAsJsonAsync("api/Employee/Create", NewEmployee("crud@flats.example"))).StatusCode);
        var listed = await Find(admin, "crud@flats.example");
        // The listing must expose neither the plain password nor its stored hash.
        Assert.False(listed.TryGetProperty("password", out _));
        Assert.False(listed.TryGetProperty("passwordHash", out _));
        // createTime is in Unix seconds, so the test checks it against a lower bound instead of an
        // exact value.
        Assert.True(listed.GetProperty("createTime").GetInt64() > 1_700_000_000);
        var id = listed.GetProperty("id").GetInt32();
        Assert.Equal(HttpStatusCode.OK, (await app.Login("crud@flats.example", "Ewa-pass1")).StatusCode);

        // The update leaves out firstName, phoneNumber and password; the checks that follow show
        // that omitted fields keep their stored values.
        await admin.PutAsJsonAsync("api/Employee/Update", new { id, lastName = "Zielinska", email = "crud@flats.example", status = 0, role = (int)Role.Admin });
        var read = await admin.GetFromJsonAsync<JsonElement>($"api/Employee/GetById?id={id}");
        Assert.Equal("Zielinska", read.GetProperty("lastName").GetString());
        Assert.Equal((int)Role.Admin, read.GetProperty("role").GetInt32());
        Assert.Equal("Ewa", read.GetProperty("firstName").GetString());
        // Logging in again with the original password proves that an update without a password
        // leaves the stored hash unchanged.
        Assert.Equal(HttpStatusCode.OK, (await app.Login("crud@flats.example", "Ewa-pass1")).StatusCode);

        Assert.Equal(HttpStatusCode.OK, (await admin.DeleteAsync($"api/Employee/Delete?id={id}")).StatusCode);
        var all = await admin.GetFromJsonAsync<JsonElement[]>("api/Employee/GetAll");
        Assert.DoesNotContain(all!, e => e.GetProperty("id").GetInt32() == id);
    }

    [Fact]
    public async Task Employees_list_leaves_out_tenants_and_landlords()
    {
        // The tenant is written straight to the database, and GetAll must not list a user with a
        // non-employee role.
        app.Db(db => db.Users.Add(TestData.User("tenant-not-employee@flats.example", "x", Role.Tenant)));
        var all = await (await app.Client()).GetFromJsonAsync<JsonElement[]>("api/Employee/GetAll");
        Assert.DoesNotContain(all!, e => e.GetProperty("email").GetString() == "tenant-not-employee@flats.example");
    }

    [Fact]
    public async Task A_blocked_employee_cannot_log_in_until_unblocked()
    {
        var admin = await app.Client();
        await admin.PostAsJsonAsync("api/Employee/Create", NewEmployee("block@flats.example"));
        var id = (await Find(admin, "block@flats.example")).GetProperty("id").GetInt32();

        // Block takes the id and the flag in the query and has no body. A blocked account's login
        // answers 400, the same as bad credentials, and unblocking restores it.
        await admin.PutAsync($"api/Employee/Block?id={id}&blocked=true", null);
        Assert.Equal(HttpStatusCode.BadRequest, (await app.Login("block@flats.example", "Ewa-pass1")).StatusCode);
        await admin.PutAsync($"api/Employee/Block?id={id}&blocked=false", null);
        Assert.Equal(HttpStatusCode.OK, (await app.Login("block@flats.example", "Ewa-pass1")).StatusCode);
    }

    [Fact]
    public async Task Create_with_an_empty_email_answers_wrong_data()
    {
        var answer = await (await app.Client()).PostAsJsonAsync("api/Employee/Create", NewEmployee(""));
        Assert.Equal(HttpStatusCode.BadRequest, answer.StatusCode);
        // 102 is the "Wrong data" code whose full body GuestTests compares exactly.
        Assert.Contains("\"code\":102", await answer.Content.ReadAsStringAsync());
    }
}
