/*
 * Stores and reads a flat's equipment through the EF Core context, with AutoMapper converting
 * between entities and DTOs. Create returns the generated id; Delete removes rows in the database
 * without loading them.
 */
using AutoMapper;
using BLL.DTO.Equipment;
using BLL.Interfaces;
using DAL;
using Microsoft.EntityFrameworkCore;

namespace BLL.Services;

public class EquipmentService : IEquipmentService
{
    private readonly AppDbContext _context;
    private readonly IMapper _mapper;

    public EquipmentService(AppDbContext context, IMapper mapper)
    {
        _context = context;
        _mapper = mapper;
    }

    public async Task<IEnumerable<EquipmentDTO>> GetAllByFlatId(int flatId)
    {
        // Only rows with a matching FlatId are returned; an unknown flat gives an empty list.
        return _mapper.Map<IEnumerable<EquipmentDTO>>(await _context.Equipments.Where(e => e.FlatId == flatId).ToListAsync());
    }

    public async Task<EquipmentDTO?> GetById(int id)
    {
        return _mapper.Map<EquipmentDTO?>(await _context.Equipments.FindAsync(id));
    }

    public async Task<int> Create(EquipmentCreateDTO item)
    {
        var equipment = _mapper.Map<DAL.Entities.Equipment>(item);
        // The creation input has no timestamp, so it is set here in UTC.
        equipment.CreateTime = DateTime.UtcNow;
        _context.Equipments.Add(equipment);
        await _context.SaveChangesAsync();
        return equipment.Id;
    }

    public async Task Update(EquipmentUpdateDTO item)
    {
        var equipment = await _context.Equipments.FindAsync(item.Id);
        // The update input has no FlatId, so the equipment stays with its flat.
        _mapper.Map(item, equipment);
        await _context.SaveChangesAsync();
    }

    public async Task Delete(int id)
    {
        await _context.Equipments.Where(e => e.Id == id).ExecuteDeleteAsync();
    }
}
