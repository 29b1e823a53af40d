/*
 * Invoice payment state, Unpaid (0) or Paid (1), used by the invoice models.
 */
namespace DAL.Entities.Enums;

public enum InvoiceStatus
{
    Unpaid,
    Paid
}
