/*
 * Edits a contract picked by Id. FlatId and TenantId are absent, so this model cannot carry a new
 * flat or tenant. Status, dates, prices, employee and files can be sent.
 */
using Common.Enums;
using Microsoft.AspNetCore.Http;
using System.ComponentModel.DataAnnotations;

namespace Web.Models.API.RentalContracts
{
    public class RentalContractUpdateVM
    {
        public int Id { get; set; }
        public RentalContractStatus Status { get; set; }
        public long StartDate { get; set; }
        public long EndDate { get; set; }
        public decimal RentPrice { get; set; }
        public decimal SELBETIAFee { get; set; }
        [Required]
        public int EmployeeId { get; set; }
        public List<IFormFile>? Files { get; set; }
    }
}
