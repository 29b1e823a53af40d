/*
 * Input for changing an expense picked by Id. Unlike the create model it has no FlatId, makes
 * AccountNumber nullable and adds an IsSend flag.
 */
using Microsoft.AspNetCore.Http;

namespace Web.Models.API.Expenses
{
    public class ExpensesUpdateVM
    {
        public int Id { get; set; }
        public ExpensesType Type { get; set; }
        public ExpensesStatus Status { get; set; }
        public long StartDate { get; set; }
        public decimal Value { get; set; }
        public string? AccountNumber { get; set; }
        public string? Comment { get; set; }
        public List<IFormFile>? Files { get; set; }
        public bool IsSend { get; set; }
    }
}
