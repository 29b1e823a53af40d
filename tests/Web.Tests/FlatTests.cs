/*
 * Exercises the flat endpoints in two ways. The first test runs a create, read, update and delete
 * round trip, with yearBuilt in signed Unix seconds and a decimal price. The second seeds users,
 * flats, expenses and contracts through app.Db, whose SaveChanges assigns the ids the requests
 * then use. It then checks the lists by landlord, employee and tenant, and the views limited to
 * contracts in force. Ids sorts each answer so the lists compare whatever order the endpoints
 * return.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using DAL.Entities;

namespace Web.Tests;

[Collection("app")]
public class FlatTests(TestApp app)
{
    /// <summary>
    /// The null-forgiving operator makes a null answer throw here instead of comparing as an empty
    /// list.
    /// </summary>
    private static int[] Ids(JsonElement[]? flats) => flats!.Select(f => f.GetProperty("id").GetInt32()).Order().ToArray();

    [Fact]
    public async Task Flats_are_created_read_updated_and_deleted_with_year_built_in_unix_seconds()
    {
        var admin = await app.Client();
        // A negative yearBuilt checks that times before the Unix epoch survive storage. The
        // fractional price checks that decimals are kept exactly.
        var flat = new { title = "Crud flat", city = "Krakow", street = "Dluga", building = "7", postcode = "30-001", yearBuilt = -315619200L, price = 2100.5m };
        Assert.Equal(HttpStatusCode.OK, (await admin.PostAsJsonAsync("api/Flat/Create", flat)).StatusCode);
        var id = (await admin.GetFromJsonAsync<JsonElement[]>("api/Flat/GetAll"))!
            .Single(f => f.GetProperty("title").GetString() == "Crud flat").GetProperty("id").GetInt32();

        var read = await admin.GetFromJsonAsync<JsonElement>($"api/Flat/GetById?id={id}");
        Assert.Equal(-315619200L, read.GetProperty("yearBuilt").GetInt64());
        Assert.Equal(2100.5m, read.GetProperty("price").GetDecimal());

        // This update sends no price; only the title and yearBuilt are checked afterwards.
        await admin.PutAsJsonAsync("api/Flat/Update", new { id, title = "Renamed flat", city = "Krakow", street = "Dluga", building = "7", postcode = "30-001", yearBuilt = 946684800L });
        read = await admin.GetFromJsonAsync<JsonElement>($"api/Flat/GetById?id={id}");
        Assert.Equal("Renamed flat", read.GetProperty("title").GetString());
        Assert.Equal(946684800L, read.GetProperty("yearBuilt").GetInt64());

        Assert.Equal(HttpStatusCode.OK, (await admin.DeleteAsync($"api/Flat/Delete?id={id}")).StatusCode);
        Assert.DoesNotContain(id, Ids(await admin.GetFromJsonAsync<JsonElement[]>("api/Flat/GetAll")));

        // A blank title must be refused with 400.
        var empty = await admin.PostAsJsonAsync("api/Flat/Create", new { title = "", city = "Krakow", street = "Dluga", building = "7", postcode = "30-001" });
        Assert.Equal(HttpStatusCode.BadRequest, empty.StatusCode);
    }

    [Fact]
    public async Task Lists_filter_by_landlord_employee_tenant_and_contract_in_force()
    {
        // Distinct emails keep these users apart from users created by other tests in the shared
        // database.
        User landlord = TestData.User("lists-landlord@flats.example", "x", Role.Landlord),
            tenant = TestData.User("lists-tenant@flats.example", "x", Role.Tenant),
            employee = TestData.User("lists-employee@flats.example", "x", Role.Employee);
        Flat current = TestData.Flat("Current", landlord), ended = TestData.Flat("Ended", landlord), other = TestData.Flat("Other");
        // The expenses add up to 2000 + 300.5 = 2300.5, which is the rent the contract view is
        // expected to report for this flat.
        current.Expenses.AddRange([new() { Value = 2000m }, new() { Value = 300.5m }]);
        // The first contract began 10 days ago and ends in 300, so it is in force. The second
        // began 400 days ago and ended 35 days ago. Adding the contracts also stores their flats
        // and users through the navigation properties.
        app.Db(db => db.RentalContracts.AddRange(
            TestData.Contract(current, tenant, employee, 10, 300), TestData.Contract(ended, tenant, employee, 400, -35)));
        // other has no landlord and no contract, so it is added on its own.
        app.Db(db => db.Flats.Add(other));
        var client = await app.Client();

        // The expired contract still counts here and for the employee and tenant lists; only the
        // ActualContract queries look at the dates.
        Assert.Equal(new[] { current.Id, ended.Id }, Ids(await client.GetFromJsonAsync<JsonElement[]>($"api/Flat/GetAllByLandlordId?landlordId={landlord.Id}")));
        Assert.Equal(new[] { current.Id, ended.Id }, Ids(await client.GetFromJsonAsync<JsonElement[]>($"api/Flat/GetAllEmployeeId?employeeId={employee.Id}")));
        Assert.Equal(new[] { current.Id, ended.Id }, Ids(await client.GetFromJsonAsync<JsonElement[]>($"api/Flat/GetAllByTenantId?tenantId={tenant.Id}")));

        // Only current qualifies, because ended's contract is past its end date.
        var byLandlord = await client.GetFromJsonAsync<JsonElement[]>($"api/Flat/GetAllWithActualContractByLandlordId?landlordId={landlord.Id}");
        var withContract = Assert.Single(byLandlord!);
        Assert.Equal(current.Id, withContract.GetProperty("flat").GetProperty("id").GetInt32());
        // Rent is the 2300.5 expense sum seeded above.
        Assert.Equal(2300.5m, withContract.GetProperty("rent").GetDecimal());
        var contract = withContract.GetProperty("actualContract");
        Assert.Equal("lists-tenant@flats.example", contract.GetProperty("tenant").GetProperty("email").GetString());
        Assert.Equal("lists-employee@flats.example", contract.GetProperty("employee").GetProperty("email").GetString());

        // This list spans every landlord, so flats from other tests may appear; the test checks
        // only membership.
        var all = await client.GetFromJsonAsync<JsonElement[]>("api/Flat/GetAllWithActualContract");
        var flatIds = all!.Select(f => f.GetProperty("flat").GetProperty("id").GetInt32()).ToList();
        Assert.Contains(current.Id, flatIds);
        Assert.DoesNotContain(ended.Id, flatIds);
        Assert.DoesNotContain(other.Id, flatIds);
    }
}
