/*
 * Shows a meter record to clients, with its creation time and attached file names, which default
 * to an empty list.
 */
using Common.Enums;

namespace Web.Models.API.Meter
{
    public class MeterVM
    {
        public int Id { get; set; }
        public long CreateTime { get; set; }
        public MeterType Type { get; set; }
        public MeterCategory Category { get; set; }
        public decimal Value { get; set; }
        public List<string> FileNames { get; set; } = new List<string>();
    }
}
