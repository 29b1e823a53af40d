/*
 * Shows a contract to clients, with creation time, dates, prices and attached file names (empty by
 * default). The tenant and employee are each nullable.
 */
using Common.Enums;
using Web.Models.API.Employees;
using Web.Models.API.Tenants;

namespace Web.Models.API.RentalContracts
{
    public class RentalContractVM
    {
        public int Id { get; set; }
        public RentalContractStatus Status { get; set; }
        public long CreateTime { get; set; }
        public long StartDate { get; set; }
        public long EndDate { get; set; }
        public decimal RentPrice { get; set; }
        public decimal SELBETIAFee { get; set; }
        public List<string> FileNames { get; set; } = new List<string>();
        public TenantVM? Tenant { get; set; }
        public EmployeeVM? Employee{ get; set; }
    }
}
