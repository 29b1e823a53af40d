using BLL.DTO.Expenses;

namespace BLL.Interfaces;

public interface IExpensesService
{
    Task<ExpensesDTO?> GetById(int id);
    Task<IEnumerable<ExpensesDTO>> GetAllByFlatId(int flatId);
    Task<ExpensesNotifyDTO> Create(ExpensesCreateDTO item);
    /// <returns>The value the expense had before the update.</returns>
    Task<decimal?> Update(ExpensesUpdateDTO item);
    Task Delete(int id);
    /// <summary>
    /// The monthly payment of the flat of an expense, now and with <paramref name="oldSum"/> in place of its value,
    /// and the email of the tenant of the flat's current contract.
    /// </summary>
    Task<ExpensesNotifyDTO> GetTenantMonthlyPayment(int expensesId, decimal oldSum);
}
