/*
 * Carries a flat's monthly total before and after an expense change, plus the tenant's email;
 * ExpensesService.Create fills only expensesId.
 */
namespace BLL.DTO.Expenses;

public class ExpensesNotifyDTO
{
    public int expensesId { get; set; }
    public string? EmailTenant { get; set; }
    public decimal OldPayment { get; set; }
    public decimal NewPayment { get; set; }
    public IEnumerable<ExpensesDTO> Expenses { get; set; }
}
