/*
 * Edits a transaction picked by Id: its sum, description, internal flat number and status, plus an
 * optional flat id and an optional IsFlatBalance flag.
 */
using Common.Enums;

namespace Web.Models.API.Transactions
{
    public class TransactionUpdateVM
    {
        public int Id { get; set; }
        public decimal Sum { get; set; }
        public string? Description { get; set; }
        public int InternalFlatId { get; set; }
        public TransactionStatus Status { get; set; }
        public bool? IsFlatBalance { get; set; }
        public int? FlatId { get; set; }
    }
}
