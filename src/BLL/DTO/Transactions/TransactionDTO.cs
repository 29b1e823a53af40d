/*
 * Transaction as read: sum, optional description, payment time, status and the file record it
 * belongs to by ExportFilesId; InternalFlatId and FlatId are both optional.
 */
using Common.Enums;

namespace BLL.DTO.Transactions;

public class TransactionDTO
{
    public int Id { get; set; }
    public decimal Sum { get; set; }
    public string? Description { get; set; }
    public int? InternalFlatId { get; set; }
    public DateTime PaymentTime { get; set; }
    public DateTime CreateTime { get; set; }
    public DateTime UpdateTime { get; set; }
    public TransactionStatus Status { get; set; }
    public int? FlatId { get; set; }
    public int ExportFilesId { get; set; }
}
