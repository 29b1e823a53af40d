/*
 * Expense as returned by ExpensesService and nested in FlatDTO and ExpensesNotifyDTO; Value is the
 * amount summed into a flat's rent and monthly payment.
 */
namespace BLL.DTO.Expenses;

public class ExpensesDTO
{
    public int Id { get; set; }
    public ExpensesType Type { get; set; }
    public ExpensesStatus Status { get; set; }
    public DateTime UpdateTime { get; set; }
    public DateTime CreateTime { get; set; }
    public DateTime StartDate { get; set; }
    public decimal Value { get; set; }
    public string? AccountNumber { get; set; }
    public string? Comment { get; set; }
}
