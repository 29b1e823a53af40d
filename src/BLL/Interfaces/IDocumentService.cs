/*
 * Document operations: list all, get by id, create returning the new id, update and delete.
 */
using BLL.DTO.Documents;

namespace BLL.Interfaces;

public interface IDocumentService
{
    Task<IEnumerable<DocumentDTO>> GetAll();
    Task<DocumentDTO?> GetById(int id);
    Task<int> Create(DocumentCreateDTO item);
    Task Update(DocumentUpdateDTO item);
    Task Delete(int id);
}
