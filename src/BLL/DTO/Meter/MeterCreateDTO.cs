/*
 * Input for a meter entry of a flat: type, category and value.
 */
using Common.Enums;

namespace BLL.DTO.Meter;

public class MeterCreateDTO
{
    public MeterType Type { get; set; }
    public MeterCategory Category { get; set; }
    public decimal Value { get; set; }
    public int FlatId { get; set; }
}
