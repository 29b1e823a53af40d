/*
 * Contract as read, with the tenant and employee embedded instead of their ids; FlatService fills
 * these when it loads the contract with Include.
 */
using BLL.DTO.Employees;
using BLL.DTO.Tenant;
using Common.Enums;

namespace BLL.DTO.RentalContract;

public class RentalContractDTO
{
    public int Id { get; set; }
    public RentalContractStatus Status { get; set; }
    public DateTime CreateTime { get; set; }
    public DateTime StartDate { get; set; }
    public DateTime EndDate { get; set; }
    public decimal RentPrice { get; set; }
    public decimal SELBETIAFee { get; set; }
    public TenantDTO? Tenant { get; set; }
    public EmployeeDTO? Employee { get; set; }
}
