/*
 * A rental contract is either Active (0) or Ended (1).
 */
namespace Common.Enums;

public enum RentalContractStatus
{
    Active,
    Ended
}
