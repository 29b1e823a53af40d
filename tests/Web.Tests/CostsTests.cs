/*
 * Tests the flat costs endpoints: creating a cost with a file, reading it through both the cost
 * and flat endpoints, and deleting it. They also cover the tenant mail that CostsUpdate sends only
 * when IsSend is true.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using DAL.Entities;

namespace Web.Tests;

[Collection("app")]
public class CostsTests(TestApp app)
{
    [Fact]
    public async Task Costs_are_created_with_a_file_read_and_deleted()
    {
        var flat = TestData.Flat("Costs flat");
        app.Db(db => db.Flats.Add(flat));
        var admin = await app.Client();
        var created = await admin.PostAsync("api/Flat/CostsCreate", TestData.Form(new()
        {
            ["Type"] = "Gas", ["Status"] = "Unpaid", ["Value"] = "120.40", ["AccountNumber"] = "PL10", ["StartDate"] = "1798761600", ["FlatId"] = $"{flat.Id}"
        }, "invoice.pdf"));
        Assert.Equal(HttpStatusCode.OK, created.StatusCode);

        var cost = Assert.Single((await admin.GetFromJsonAsync<JsonElement[]>($"api/Flat/GetAllCostsByFlatId?flatId={flat.Id}"))!);
        var id = cost.GetProperty("id").GetInt32();
        var read = await admin.GetFromJsonAsync<JsonElement>($"api/Flat/GetCostsById?id={id}");
        Assert.Equal(120.40m, read.GetProperty("value").GetDecimal());
        Assert.Equal(1798761600L, read.GetProperty("startDate").GetInt64());
        Assert.Equal("invoice.pdf", read.GetProperty("fileNames")[0].GetString());
        var flatRead = await admin.GetFromJsonAsync<JsonElement>($"api/Flat/GetById?id={flat.Id}");
        // The flat read nests each expense with its own file names.
        Assert.Equal("invoice.pdf", flatRead.GetProperty("expenses")[0].GetProperty("fileNames")[0].GetString());
        // The file lands under files/costs-of-agreements/{cost id}, which matches FileService's
        // folder and id layout.
        Assert.True(File.Exists($"{app.Folder}/files/costs-of-agreements/{id}/invoice.pdf"));

        Assert.Equal(HttpStatusCode.OK, (await admin.DeleteAsync($"api/Flat/CostsDelete?id={id}")).StatusCode);
        Assert.Empty((await admin.GetFromJsonAsync<JsonElement[]>($"api/Flat/GetAllCostsByFlatId?flatId={flat.Id}"))!);
    }

    [Fact]
    public async Task CostsUpdate_mails_the_tenant_the_new_and_old_totals_only_when_asked()
    {
        var flat = TestData.Flat("Paid flat");
        var management = new Expenses { Type = ExpensesType.Management_Fee, Value = 400m, AccountNumber = "PL1" };
        // Two expenses, a 400 management fee and 2000 of rent, give the old total of 2400.0.
        flat.Expenses.AddRange([management, new() { Type = ExpensesType.Pure_Rental, Value = 2000m }]);
        // The tenant on this flat's contract is the mail recipient checked below.
        app.Db(db => db.RentalContracts.Add(TestData.Contract(flat,
            TestData.User("paying-tenant@flats.example", "x", Role.Tenant), TestData.User("paid-employee@flats.example", "x", Role.Employee), 5, 60)));
        var admin = await app.Client();
        // Builds the update form for the management fee with a new value and an IsSend flag.
        // StartDate 1801440000 is 20850 whole days after the epoch, which is the start day the
        // mail prints.
        Dictionary<string, string> Update(string value, string isSend) => new()
        {
            ["Id"] = $"{management.Id}", ["Type"] = "Management_Fee", ["Status"] = "Paid", ["Value"] = value,
            ["AccountNumber"] = "PL1", ["StartDate"] = "1801440000", ["IsSend"] = isSend
        };

        Assert.Equal(HttpStatusCode.OK, (await admin.PutAsync("api/Flat/CostsUpdate", TestData.Form(Update("450.5", "true")))).StatusCode);
        // TakeMail returns the queued message, or null when none was sent.
        var mail = app.TakeMail()!;
        Assert.Equal("paying-tenant@flats.example", mail.To.ToString());
        Assert.Equal("HMGT: Powiadomienie o zmianie kosztów", mail.Subject);
        Assert.Contains("od 01-02-2027", mail.HtmlBody);
        Assert.Contains("Czynsz administracyjny: 450.5", mail.HtmlBody);
        // The new total is 450.5 + 2000 = 2450.5, and the old 2400.0 is struck through.
        Assert.Contains("Łącznie: 2450.5, (<s>2400.0</s>)", mail.HtmlBody);

        // With IsSend false no mail is queued, yet the new value of 470 is still saved.
        Assert.Equal(HttpStatusCode.OK, (await admin.PutAsync("api/Flat/CostsUpdate", TestData.Form(Update("470", "false")))).StatusCode);
        Assert.Null(app.TakeMail());
        var read = await admin.GetFromJsonAsync<JsonElement>($"api/Flat/GetCostsById?id={management.Id}");
        Assert.Equal(470m, read.GetProperty("value").GetDecimal());
    }
}
