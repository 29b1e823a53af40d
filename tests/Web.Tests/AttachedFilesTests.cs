/*
 * Tests create, list, read, update and delete with file attachments for agreements, documents and
 * equipment through the HTTP API, plus the cases where creating an agreement is refused. All tests
 * share the TestApp fixture of the "app" collection. Each test therefore makes its own flat, or
 * searches by title, instead of assuming an empty database.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;

namespace Web.Tests;

[Collection("app")]
public class AttachedFilesTests(TestApp app)
{
    private static void AssertRead(JsonElement item, string title, string fileName)
    {
        // Checks the title and the first listed file name, and that createTime in Unix seconds is
        // above 1,700,000,000.
        Assert.Equal(title, item.GetProperty("title").GetString());
        Assert.Equal(fileName, item.GetProperty("fileNames")[0].GetString());
        Assert.True(item.GetProperty("createTime").GetInt64() > 1_700_000_000);
    }

    private int NewFlat()
    {
        // The flat is added directly through the fixture's context, and its Id is read after
        // app.Db returns, so the key must be set by then.
        var flat = TestData.Flat("Flat with files");
        app.Db(db => db.Flats.Add(flat));
        return flat.Id;
    }

    [Fact]
    public async Task Agreements_are_created_with_files_listed_read_updated_and_deleted()
    {
        var flatId = NewFlat();
        var admin = await app.Client();
        // A Temporary agreement with one file, running from 1767225600 to 1798761600, which is
        // exactly 31,536,000 seconds or 365 days.
        var created = await admin.PostAsync("api/Agreement/Create", TestData.Form(new()
        {
            ["Title"] = "Lease", ["Type"] = "Temporary", ["StartDate"] = "1767225600", ["EndDate"] = "1798761600", ["FlatId"] = $"{flatId}"
        }, "lease.pdf"));
        Assert.Equal(HttpStatusCode.OK, created.StatusCode);

        var listed = Assert.Single((await admin.GetFromJsonAsync<JsonElement[]>($"api/Agreement/GetAllByFlatId?flatId={flatId}"))!);
        AssertRead(listed, "Lease", "lease.pdf");
        var id = listed.GetProperty("id").GetInt32();
        // The update sends no file and drops EndDate. The read below still lists lease.pdf and
        // returns a null endDate, so leaving out files keeps the earlier attachments.
        await admin.PutAsync("api/Agreement/Update", TestData.Form(new()
        {
            ["Id"] = $"{id}", ["Title"] = "Lease 2027", ["Type"] = "Permanent", ["StartDate"] = "1767225600"
        }));
        var read = await admin.GetFromJsonAsync<JsonElement>($"api/Agreement/GetById?flatId={id}");
        AssertRead(read, "Lease 2027", "lease.pdf");
        Assert.Equal(1767225600L, read.GetProperty("startDate").GetInt64());
        Assert.Equal(JsonValueKind.Null, read.GetProperty("endDate").ValueKind);

        await admin.DeleteAsync($"api/Agreement/Delete?id={id}");
        Assert.Empty((await admin.GetFromJsonAsync<JsonElement[]>($"api/Agreement/GetAllByFlatId?flatId={flatId}"))!);
    }

    [Theory]
    [InlineData("Permanent", "1798761600", "1767225600", true)]
    [InlineData("Permanent", "1767225600", "1767225600", true)]
    [InlineData("Temporary", "1767225600", "", true)]
    [InlineData("Permanent", "", "", false)]
    public async Task Agreement_create_refuses_bad_dates_and_missing_files(string type, string start, string end, bool withFile)
    {
        var flatId = NewFlat();
        var admin = await app.Client();
        var answer = await admin.PostAsync("api/Agreement/Create", TestData.Form(new()
        {
            ["Title"] = "Refused", ["Type"] = type, ["StartDate"] = start, ["EndDate"] = end, ["FlatId"] = $"{flatId}"
        }, withFile ? "a.pdf" : null));
        Assert.Equal(HttpStatusCode.BadRequest, answer.StatusCode);
        Assert.Contains("\"code\":102", await answer.Content.ReadAsStringAsync());
        // A refused create must store nothing.
        Assert.Empty((await admin.GetFromJsonAsync<JsonElement[]>($"api/Agreement/GetAllByFlatId?flatId={flatId}"))!);
    }

    [Fact]
    public async Task Documents_are_created_with_files_listed_read_updated_and_deleted_by_an_admin()
    {
        var admin = await app.Client();
        await admin.PostAsync("api/Document/Create", TestData.Form(new() { ["Title"] = "House rules" }, "rules.pdf"));
        // Documents have no flat, so the shared list is searched by title.
        var listed = (await admin.GetFromJsonAsync<JsonElement[]>("api/Document/GetAll"))!.Single(d => d.GetProperty("title").GetString() == "House rules");
        AssertRead(listed, "House rules", "rules.pdf");
        var id = listed.GetProperty("id").GetInt32();

        // An employee token for user id 1 must get 403 on update, while the admin gets 200 with
        // the same form.
        var employee = app.ClientFor(1, Role.Employee);
        var update = TestData.Form(new() { ["Id"] = $"{id}", ["Title"] = "House rules v2" });
        Assert.Equal(HttpStatusCode.Forbidden, (await employee.PutAsync("api/Document/Update", update)).StatusCode);
        Assert.Equal(HttpStatusCode.OK, (await admin.PutAsync("api/Document/Update", update)).StatusCode);
        AssertRead(await admin.GetFromJsonAsync<JsonElement>($"api/Document/GetById?id={id}"), "House rules v2", "rules.pdf");

        await admin.DeleteAsync($"api/Document/Delete?id={id}");
        Assert.DoesNotContain((await admin.GetFromJsonAsync<JsonElement[]>("api/Document/GetAll"))!, d => d.GetProperty("id").GetInt32() == id);
    }

    [Fact]
    public async Task Equipment_is_created_with_files_listed_read_updated_and_deleted()
    {
        var flatId = NewFlat();
        var admin = await app.Client();
        await admin.PostAsync("api/Equipment/Create", TestData.Form(new() { ["Title"] = "Fridge", ["FlatId"] = $"{flatId}" }, "fridge.jpg"));
        var listed = Assert.Single((await admin.GetFromJsonAsync<JsonElement[]>($"api/Equipment/GetAllByFlatId?flatId={flatId}"))!);
        AssertRead(listed, "Fridge", "fridge.jpg");
        var id = listed.GetProperty("id").GetInt32();

        await admin.PutAsync("api/Equipment/Update", TestData.Form(new() { ["Id"] = $"{id}", ["Title"] = "Fridge XL" }));
        var read = await admin.GetFromJsonAsync<JsonElement>($"api/Equipment/GetById?id={id}");
        AssertRead(read, "Fridge XL", "fridge.jpg");
        // EquipmentUpdateVM has no FlatId, so this checks that the flat link survives an update.
        Assert.Equal(flatId, read.GetProperty("flatId").GetInt32());

        await admin.DeleteAsync($"api/Equipment/Delete?id={id}");
        Assert.Empty((await admin.GetFromJsonAsync<JsonElement[]>($"api/Equipment/GetAllByFlatId?flatId={flatId}"))!);
    }
}
