/*
 * Keeps a flat's expenses and works out the tenant's monthly payment, which is the sum of all of
 * the flat's expense values. Update returns the old value, which a caller can pass to
 * GetTenantMonthlyPayment to get the totals before and after the change, together with the email
 * of the tenant whose contract covers the current moment.
 */
using AutoMapper;
using BLL.DTO.Expenses;
using BLL.Interfaces;
using DAL;
using Microsoft.EntityFrameworkCore;

namespace BLL.Services;

public class ExpensesService : IExpensesService
{
    private readonly AppDbContext _context;
    private readonly IMapper _mapper;

    public ExpensesService(AppDbContext context, IMapper mapper)
    {
        _context = context;
        _mapper = mapper;
    }

    public async Task<ExpensesDTO?> GetById(int id)
    {
        return _mapper.Map<ExpensesDTO?>(await _context.Expenses.FindAsync(id));
    }

    public async Task<IEnumerable<ExpensesDTO>> GetAllByFlatId(int flatId)
    {
        return _mapper.Map<IEnumerable<ExpensesDTO>>(await _context.Expenses.Where(e => e.FlatId == flatId).ToListAsync());
    }

    public async Task<ExpensesNotifyDTO> Create(ExpensesCreateDTO item)
    {
        var expenses = _mapper.Map<DAL.Entities.Expenses>(item);
        expenses.CreateTime = expenses.UpdateTime = DateTime.UtcNow;
        _context.Expenses.Add(expenses);
        await _context.SaveChangesAsync();
        // Only the id is set; payments, email and list stay at their defaults until
        // GetTenantMonthlyPayment is called for this id.
        return new ExpensesNotifyDTO { expensesId = expenses.Id };
    }

    public async Task<decimal?> Update(ExpensesUpdateDTO item)
    {
        var expenses = await _context.Expenses.FindAsync(item.Id);
        if (expenses == null)
        {
            return null;
        }
        // Read before mapping, because mapping overwrites Value; null is returned above only when
        // no row has that id.
        var oldValue = expenses.Value;
        _mapper.Map(item, expenses);
        expenses.UpdateTime = DateTime.UtcNow;
        await _context.SaveChangesAsync();
        return oldValue;
    }

    public async Task Delete(int id)
    {
        await _context.Expenses.Where(e => e.Id == id).ExecuteDeleteAsync();
    }

    public async Task<ExpensesNotifyDTO> GetTenantMonthlyPayment(int expensesId, decimal oldSum)
    {
        var expenses = await _context.Expenses.FindAsync(expensesId);
        var flatExpenses = await _context.Expenses.Where(e => e.FlatId == expenses!.FlatId).ToListAsync();
        var now = DateTime.UtcNow;
        // A contract counts when now lies between StartDate and EndDate, both ends inclusive; with
        // no such contract, FirstOrDefaultAsync yields a null email.
        var emailTenant = await _context.RentalContracts
            .Where(c => c.FlatId == expenses!.FlatId && c.StartDate <= now && now <= c.EndDate)
            .Select(c => c.Tenant!.Email)
            .FirstOrDefaultAsync();
        // The total covers every expense of the flat, the changed one included with its current
        // value.
        var newPayment = flatExpenses.Sum(e => e.Value);
        // OldPayment swaps the expense's current value back to oldSum: for values 100, 50 and 30,
        // where the 50 was 40, NewPayment is 180 and OldPayment is 180 - 50 + 40 = 170; oldSum 0
        // gives the total without the expense.
        return new ExpensesNotifyDTO
        {
            expensesId = expensesId,
            EmailTenant = emailTenant,
            NewPayment = newPayment,
            OldPayment = newPayment - expenses!.Value + oldSum,
            Expenses = _mapper.Map<IEnumerable<ExpensesDTO>>(flatExpenses)
        };
    }
}
