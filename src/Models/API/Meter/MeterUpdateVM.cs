/*
 * Changes a meter record picked by Id. Unlike the create model, its enums have no string converter
 * attribute.
 */
using Common.Enums;
using Microsoft.AspNetCore.Http;

namespace Web.Models.API.Meter
{
    public class MeterUpdateVM
    {
        public int Id { get; set; }
        public MeterType Type { get; set; }
        public MeterCategory Category { get; set; }
        public decimal Value { get; set; }

        public List<IFormFile>? Files { get; set; }
    }
}
