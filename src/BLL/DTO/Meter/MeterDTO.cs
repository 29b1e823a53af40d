/*
 * Meter entry as read, with its Id and CreateTime; it omits the FlatId.
 */
using Common.Enums;

namespace BLL.DTO.Meter;

public class MeterDTO
{
    public int Id { get; set; }
    public DateTime CreateTime { get; set; }
    public MeterType Type { get; set; }
    public MeterCategory Category { get; set; }
    public decimal Value { get; set; }
}
