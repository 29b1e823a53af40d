/*
 * Covers the anonymous guest endpoints: email login, access-token refresh and password reset. It
 * also checks role enforcement on the Test mail endpoint and on a Document endpoint. Mail checks
 * read TestApp's in-process SMTP queue. The program hands each mail over before it answers, so
 * TakeMail called right after a request returns that request's mail. Users whose password is reset
 * are inserted directly with a known password through TestData.User.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;

namespace Web.Tests;

[Collection("app")]
public class GuestTests(TestApp app)
{
    [Fact]
    public async Task LoginEmail_gives_tokens_and_refuses_a_wrong_password()
    {
        var tokens = await (await app.Login(TestApp.AdminEmail, TestApp.AdminPassword)).Content.ReadFromJsonAsync<JsonElement>();
        Assert.NotEmpty(tokens.GetProperty("accessToken").GetString()!);
        Assert.NotEmpty(tokens.GetProperty("refreshToken").GetString()!);

        var wrong = await app.Login(TestApp.AdminEmail, "wrong");
        Assert.Equal(HttpStatusCode.BadRequest, wrong.StatusCode);
        // The error body is compared as exact JSON, so field names, casing and order are all part
        // of what is checked.
        Assert.Equal("""{"code":102,"message":"Wrong data"}""", await wrong.Content.ReadAsStringAsync());
        // An unknown email gets the same 400 as a wrong password.
        Assert.Equal(HttpStatusCode.BadRequest, (await app.Login("nobody@flats.example", "x")).StatusCode);
    }

    [Fact]
    public async Task UpdateAccessToken_answers_only_a_stored_refresh_token()
    {
        var tokens = await (await app.Login(TestApp.AdminEmail, TestApp.AdminPassword)).Content.ReadFromJsonAsync<JsonElement>();
        // Escaped because the refresh token may contain characters that are reserved in a query
        // string.
        var refresh = Uri.EscapeDataString(tokens.GetProperty("refreshToken").GetString()!);
        // The client carries no bearer token; the refresh token alone must be enough.
        var client = app.Factory.CreateClient();

        var access = await client.GetFromJsonAsync<string>($"api/Guest/UpdateAccessToken?refreshToken={refresh}");
        // The new access token comes back as a JSON string, and a JWT has three dot-separated
        // parts.
        Assert.Equal(3, access!.Split('.').Length);
        var unknown = await client.GetAsync("api/Guest/UpdateAccessToken?refreshToken=unknown");
        Assert.Equal(HttpStatusCode.Unauthorized, unknown.StatusCode);
    }

    [Fact]
    public async Task ResetPassword_mails_a_new_password_that_replaces_the_old_one()
    {
        app.Db(db => db.Users.Add(TestData.User("reset@flats.example", "Old-pass1", Role.Tenant)));
        var client = app.Factory.CreateClient();

        var answer = await client.PostAsJsonAsync("api/Guest/ResetPassword", new { email = "reset@flats.example" });
        Assert.Equal(HttpStatusCode.OK, answer.StatusCode);
        var mail = app.TakeMail()!;
        Assert.Equal("reset@flats.example", mail.To.ToString());
        Assert.Equal("HMGT: Resetowanie hasła", mail.Subject);
        // The new password is cut out of the HTML between the fixed lead-in text and the next
        // paragraph tag, so rewording the mail template breaks this step.
        var newPassword = mail.HtmlBody.Split("Twoje nowe hasło to: ")[1].Split("<p>")[0];

        Assert.Equal(HttpStatusCode.OK, (await app.Login("reset@flats.example", newPassword)).StatusCode);
        // After the reset, the old password must no longer work.
        Assert.Equal(HttpStatusCode.BadRequest, (await app.Login("reset@flats.example", "Old-pass1")).StatusCode);
        var unknown = await client.PostAsJsonAsync("api/Guest/ResetPassword", new { email = "nobody@flats.example" });
        Assert.Equal(HttpStatusCode.BadRequest, unknown.StatusCode);

        // An address containing a plus sign must be found and mailed exactly as stored.
        app.Db(db => db.Users.Add(TestData.User("a+b@fl.pl", "Old-pass1", Role.Tenant)));
        Assert.Equal(HttpStatusCode.OK, (await client.PostAsJsonAsync("api/Guest/ResetPassword", new { email = "a+b@fl.pl" })).StatusCode);
        Assert.Equal("a+b@fl.pl", app.TakeMail()!.To.ToString());
    }

    [Fact]
    public async Task Test_mails_the_payment_reminder_for_an_admin_alone()
    {
        Assert.Equal(HttpStatusCode.Unauthorized, (await app.Factory.CreateClient().GetAsync("api/Guest/Test")).StatusCode);
        // ClientFor signs a token for user 1 without logging in, so only the role decides the 403.
        // The null TakeMail that follows shows that refused calls send no mail.
        Assert.Equal(HttpStatusCode.Forbidden, (await app.ClientFor(1, Role.Employee).GetAsync("api/Guest/Test")).StatusCode);
        Assert.Null(app.TakeMail());
        Assert.Equal(HttpStatusCode.OK, (await (await app.Client()).GetAsync("api/Guest/Test")).StatusCode);
        var mail = app.TakeMail()!;
        Assert.Equal("tester@mail.example", mail.To.ToString());
        Assert.Contains("Kwota do zapłaty wynosi 5487 zł, a termin płatności przypada na 08-03-2025", mail.HtmlBody);
    }

    [Fact]
    public async Task Roles_are_checked_no_token_401_and_wrong_role_403()
    {
        // Both refusals come from authorization, so it does not matter whether document 1 exists.
        var anonymous = await app.Factory.CreateClient().DeleteAsync("api/Document/Delete?id=1");
        Assert.Equal(HttpStatusCode.Unauthorized, anonymous.StatusCode);
        var employee = await app.ClientFor(1, Role.Employee).DeleteAsync("api/Document/Delete?id=1");
        Assert.Equal(HttpStatusCode.Forbidden, employee.StatusCode);
    }
}
