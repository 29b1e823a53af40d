/*
 * Distinguishes cold and hot meters, with values 0 and 1 in declared order.
 */
namespace Common.Enums;

public enum MeterCategory
{
    Cold,
    Hot
}
