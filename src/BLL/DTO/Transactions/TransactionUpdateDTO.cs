/*
 * Transaction edit input, located by Id; here InternalFlatId is required and IsFlatBalance is an
 * optional flag.
 */
using Common.Enums;

namespace BLL.DTO.Transactions;

public class TransactionUpdateDTO
{
    public int Id { get; set; }
    public decimal Sum { get; set; }
    public string? Description { get; set; }
    public int InternalFlatId { get; set; }
    public TransactionStatus Status { get; set; }
    public bool? IsFlatBalance { get; set; }
    public int? FlatId { get; set; }
}
