/*
 * Equipment operations: list by flat, get by id, create returning the new id, update and delete.
 */
using BLL.DTO.Equipment;

namespace BLL.Interfaces;

public interface IEquipmentService
{
    Task<IEnumerable<EquipmentDTO>> GetAllByFlatId(int flatId);
    Task<EquipmentDTO?> GetById(int id);
    Task<int> Create(EquipmentCreateDTO item);
    Task Update(EquipmentUpdateDTO item);
    Task Delete(int id);
}
