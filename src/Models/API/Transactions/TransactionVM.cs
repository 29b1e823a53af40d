/*
 * Shows a transaction to clients, with the id of its export file. InternalFlatId and FlatId are
 * both nullable, so a transaction may be tied to no flat.
 */
using Common.Enums;

namespace Web.Models.API.Transactions
{
    public class TransactionVM
    {
        public int Id { get; set; }
        public decimal Sum { get; set; }
        public string? Description { get; set; }
        public int? InternalFlatId { get; set; }
        public decimal PaymentTime { get; set; }
        public decimal CreateTime { get; set; }
        public decimal UpdateTime { get; set; }
        public TransactionStatus Status { get; set; }
        public int? FlatId { get; set; }
        public int ExportFilesId { get; set; }
    }
}
