/*
 * Shows an expense to clients, with create, update and start times held as longs.
 */
namespace Web.Models.API.Expenses
{
    public class ExpensesVM
    {
        public int Id { get; set; }
        public ExpensesType Type { get; set; }
        public ExpensesStatus Status { get; set; }
        public long UpdateTime { get; set; }
        public long CreateTime { get; set; }
        public long StartDate { get; set; }
        public decimal Value { get; set; }
        public string AccountNumber { get; set; }
        public string? Comment { get; set; }

        /// <summary>
        /// Starts as an empty list, so an expense with no files serializes as [] rather than null.
        /// </summary>
        public List<string> FileNames { get; set; } = new List<string>();
    }
}
