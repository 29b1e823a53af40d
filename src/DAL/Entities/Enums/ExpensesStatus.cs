/*
 * Whether an expense is Unpaid (0) or Paid (1).
 */
namespace DAL.Entities.Enums;

public enum ExpensesStatus
{
    Unpaid,
    Paid
}
