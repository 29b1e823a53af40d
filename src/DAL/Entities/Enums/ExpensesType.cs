/*
 * Expense categories; the tests post names such as Management_Fee as text.
 */
namespace DAL.Entities.Enums;

public enum ExpensesType
{
    Pure_Rental,
    Other,
    Management,
    Management_Fee,
    Electricity,
    Gas,
    Internet
}
