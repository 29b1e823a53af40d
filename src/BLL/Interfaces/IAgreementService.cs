/*
 * Agreement operations: list by flat, get by id, create returning the new id, update and delete.
 */
using BLL.DTO.Agreements;

namespace BLL.Interfaces;

public interface IAgreementService
{
    Task<IEnumerable<AgreementDTO>> GetAllByFlatId(int flatId);
    Task<AgreementDTO?> GetById(int id);
    Task<int> Create(AgreementCreateDTO item);
    Task Update(AgreementUpdateDTO item);
    Task Delete(int id);
}
