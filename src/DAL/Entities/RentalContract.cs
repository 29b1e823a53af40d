/*
 * A contract renting one flat to a tenant, with an employee attached. TenantId and EmployeeId both
 * point into the Users table, so the one User type fills both parts.
 */
using Common.Enums;

namespace DAL.Entities;

public class RentalContract
{
    public int Id { get; set; }
    public RentalContractStatus Status { get; set; }
    public DateTime CreateTime { get; set; }
    public DateTime StartDate { get; set; }
    public DateTime EndDate { get; set; }
    public decimal RentPrice { get; set; }
    public decimal SELBETIAFee { get; set; }
    public int FlatId { get; set; }
    public Flat? Flat { get; set; }
    public int TenantId { get; set; }
    public User? Tenant { get; set; }
    public int EmployeeId { get; set; }
    public User? Employee { get; set; }
}
