/*
 * Landlord edit input, located by Id; it has the same fields as creation except the password.
 */
using Common.Enums;

namespace BLL.DTO.Landlords;

public class LandlordUpdateDTO
{
    public int Id { get; set; }
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public string PhoneNumber { get; set; }
    public UserStatus Status { get; set; }
    public string Email { get; set; }
    public string? Comment { get; set; }
    public string? AccountNumber { get; set; }
}
