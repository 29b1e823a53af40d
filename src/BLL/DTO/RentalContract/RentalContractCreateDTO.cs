/*
 * Input for a contract tying a flat, tenant and employee by id; FlatService counts a contract as
 * current from StartDate through EndDate inclusive.
 */
using Common.Enums;

namespace BLL.DTO.RentalContract;

public class RentalContractCreateDTO
{
    public RentalContractStatus Status { get; set; }
    public DateTime StartDate { get; set; }
    public DateTime EndDate { get; set; }
    public decimal RentPrice { get; set; }
    public decimal SELBETIAFee { get; set; }
    public int FlatId { get; set; }
    public int TenantId { get; set; }
    public int EmployeeId { get; set; }
}
