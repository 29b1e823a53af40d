/*
 * Flat queries by landlord, employee or tenant, lists pairing flats with their current contract
 * and rent, and create, update and delete. Create returns nothing, so callers do not receive the
 * new id.
 */
using BLL.DTO.Flats;

namespace BLL.Interfaces;

public interface IFlatService
{
    Task<IEnumerable<FlatDTO>> GetAll();
    Task<IEnumerable<FlatDTO>> GetAllByLandlordId(int landlordId);
    Task<IEnumerable<FlatContractDTO>> GetAllWithContract();
    Task<IEnumerable<FlatContractDTO>> GetAllWithContractByLandlordId(int landlordId);
    Task<IEnumerable<FlatDTO>> GetAllByEmployeeId(int employeeId);
    Task<IEnumerable<FlatDTO>> GetAllByTenantId(int tenantId);
    Task<FlatDTO?> GetById(int id);
    Task Create(FlatCreateDTO item);
    Task Update(FlatUpdateDTO item);
    Task Delete(int id);
}
