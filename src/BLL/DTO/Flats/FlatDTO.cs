/*
 * Flat as read back, with the landlord and the expense list that FlatService loads through its
 * Include calls.
 */
using BLL.DTO.Expenses;
using BLL.DTO.Landlords;

namespace BLL.DTO.Flats;

public class FlatDTO : FlatCreateDTO
{
    public int Id { get; set; }
    public DateTime CreateTime { get; set; }
    public DateTime UpdateTime { get; set; }

    public LandlordDTO? Landlord { get; set; }
    public List<ExpensesDTO>? Expenses { get; set; }
}
