/*
 * Reads and writes agreements through the EF Core context, using AutoMapper to convert between the
 * entity and its DTOs. Create and Update save through the change tracker, while Delete runs a
 * direct DELETE.
 */
using AutoMapper;
using BLL.DTO.Agreements;
using BLL.Interfaces;
using DAL;
using DAL.Entities;
using Microsoft.EntityFrameworkCore;

namespace BLL.Services;

public class AgreementService : IAgreementService
{
    private readonly AppDbContext _context;
    private readonly IMapper _mapper;

    public AgreementService(AppDbContext context, IMapper mapper)
    {
        _context = context;
        _mapper = mapper;
    }

    public async Task<IEnumerable<AgreementDTO>> GetAllByFlatId(int flatId)
    {
        return _mapper.Map<IEnumerable<AgreementDTO>>(await _context.Agreements.Where(a => a.FlatId == flatId).ToListAsync());
    }

    public async Task<AgreementDTO?> GetById(int id)
    {
        return _mapper.Map<AgreementDTO?>(await _context.Agreements.FindAsync(id));
    }

    public async Task<int> Create(AgreementCreateDTO item)
    {
        var agreement = _mapper.Map<Agreement>(item);
        // The creation input has no timestamp, so it is set here from the UTC clock.
        agreement.CreateTime = DateTime.UtcNow;
        _context.Agreements.Add(agreement);
        await _context.SaveChangesAsync();
        // SaveChangesAsync has filled in the database-generated key by this point.
        return agreement.Id;
    }

    public async Task Update(AgreementUpdateDTO item)
    {
        var agreement = await _context.Agreements.FindAsync(item.Id);
        // Copies onto the tracked entity; FlatId and CreateTime are not in the update input and
        // keep their values.
        _mapper.Map(item, agreement);
        await _context.SaveChangesAsync();
    }

    public async Task Delete(int id)
    {
        // Runs one DELETE without loading the row; an unknown id deletes nothing and raises no
        // error.
        await _context.Agreements.Where(a => a.Id == id).ExecuteDeleteAsync();
    }
}
