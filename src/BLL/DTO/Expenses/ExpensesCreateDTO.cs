/*
 * Input for a new expense of a flat; the sum of a flat's expense values is its rent and monthly
 * payment.
 */
namespace BLL.DTO.Expenses;

public class ExpensesCreateDTO
{
    public ExpensesType Type { get; set; }
    public ExpensesStatus Status { get; set; }
    public decimal Value { get; set; }
    public string AccountNumber { get; set; }
    public string? Comment { get; set; }
    public DateTime StartDate { get; set; }
    public int FlatId { get; set; }
}
