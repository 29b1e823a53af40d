/*
 * Input for adding a meter record to a flat: type, category, a required value and optional files.
 */
using Common.Enums;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;

namespace Web.Models.API.Meter
{
    public class MeterCreateVM
    {
        /// <summary>
        /// When Newtonsoft reads or writes this model, Type appears as the enum member's name
        /// rather than its number. Category below works the same way.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public MeterType Type { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        public MeterCategory Category { get; set; }
        [Required]
        public decimal Value { get; set; }
        [Required]
        public int FlatId { get; set; }

        public List<IFormFile>? Files { get; set; }
    }
}
