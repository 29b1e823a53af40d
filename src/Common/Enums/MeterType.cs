/*
 * Kinds of metered utility, Electricity, Gas and Water, valued 0 to 2.
 */
namespace Common.Enums;

public enum MeterType
{
    Electricity,
    Gas,
    Water
}
