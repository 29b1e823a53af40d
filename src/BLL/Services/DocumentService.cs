/*
 * Reads and writes documents through the EF Core context, mapping entities to and from DTOs with
 * AutoMapper. Unlike the flat-bound services, it lists every document with no filter.
 */
using AutoMapper;
using BLL.DTO.Documents;
using BLL.Interfaces;
using DAL;
using DAL.Entities;
using Microsoft.EntityFrameworkCore;

namespace BLL.Services;

public class DocumentService : IDocumentService
{
    private readonly AppDbContext _context;
    private readonly IMapper _mapper;

    public DocumentService(AppDbContext context, IMapper mapper)
    {
        _context = context;
        _mapper = mapper;
    }

    public async Task<IEnumerable<DocumentDTO>> GetAll()
    {
        return _mapper.Map<IEnumerable<DocumentDTO>>(await _context.Documents.ToListAsync());
    }

    public async Task<DocumentDTO?> GetById(int id)
    {
        return _mapper.Map<DocumentDTO?>(await _context.Documents.FindAsync(id));
    }

    public async Task<int> Create(DocumentCreateDTO item)
    {
        var document = _mapper.Map<Document>(item);
        // The creation input has no timestamp, so it is set here in UTC.
        document.CreateTime = DateTime.UtcNow;
        _context.Documents.Add(document);
        await _context.SaveChangesAsync();
        // The generated key is available only after SaveChangesAsync has run.
        return document.Id;
    }

    public async Task Update(DocumentUpdateDTO item)
    {
        var document = await _context.Documents.FindAsync(item.Id);
        // Copies onto the tracked row, which SaveChangesAsync then writes; CreateTime keeps its
        // value.
        _mapper.Map(item, document);
        await _context.SaveChangesAsync();
    }

    public async Task Delete(int id)
    {
        // Deletes in the database directly, bypassing the change tracker; a missing id removes
        // zero rows.
        await _context.Documents.Where(d => d.Id == id).ExecuteDeleteAsync();
    }
}
