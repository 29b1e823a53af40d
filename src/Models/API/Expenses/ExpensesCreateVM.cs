/*
 * Input for recording an expense on a flat, with type, status, amount, account number, optional
 * comment, a start date held as a long, and optional uploaded files.
 */
using Microsoft.AspNetCore.Http;
using System.ComponentModel.DataAnnotations;

namespace Web.Models.API.Expenses
{
    public class ExpensesCreateVM
    {
        public ExpensesType Type { get; set; }
        public ExpensesStatus Status { get; set; }
        public decimal Value { get; set; }
        public string AccountNumber { get; set; }
        public string? Comment { get; set; }
        public long StartDate { get; set; }
        [Required]
        public int FlatId { get; set; }
        public List<IFormFile>? Files { get; set; }
    }
}
