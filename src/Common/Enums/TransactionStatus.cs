/*
 * Transaction states New, Assigned and Rejected, numbered 0 to 2.
 */
namespace Common.Enums;

public enum TransactionStatus
{
    New,
    Assigned,
    Rejected
}
