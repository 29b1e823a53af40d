using BLL.DTO.Expenses;
using BLL.DTO.Landlords;

namespace BLL.DTO.Flats;

public class FlatDTO
{
    public int Id { get; set; }
    public string Title { get; set; }
    public string? Description { get; set; }
    public string City { get; set; }
    public string Street { get; set; }
    public string Building { get; set; }
    public string? Apartment { get; set; }
    public string Postcode { get; set; }
    public int InternalId { get; set; }
    public string? AccountNumber { get; set; }
    public string? AccountNumber2 { get; set; }
    public string? AccountNumber3 { get; set; }
    public decimal Balance { get; set; }
    public decimal Price { get; set; }
    public double Size { get; set; }
    public int CountRooms { get; set; }
    public decimal Deposit { get; set; }
    public decimal AdminFees { get; set; }
    public double Floor { get; set; }
    public bool HasBalcony { get; set; }
    public bool HasTerrace { get; set; }
    public int CountParkingSpots { get; set; }
    public bool PetAllowed { get; set; }
    public DateTime YearBuilt { get; set; }
    public DateTime CreateTime { get; set; }
    public DateTime UpdateTime { get; set; }
    public int? LandlordId { get; set; }

    public LandlordDTO? Landlord { get; set; }
    public List<ExpensesDTO>? Expenses { get; set; }
}
