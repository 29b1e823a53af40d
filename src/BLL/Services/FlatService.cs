/*
 * Serves flats with their landlord and expenses loaded, and lists flats alongside the rental
 * contract in force right now. Single-flat and list reads start from the Flats query, so mapped
 * FlatDTOs carry Landlord and Expenses. The contract lists go through GetWithActualContract, which
 * starts from contracts rather than flats. Writes use the plain Flats set.
 */
using AutoMapper;
using BLL.DTO.Flats;
using BLL.DTO.RentalContract;
using BLL.Interfaces;
using DAL;
using DAL.Entities;
using Microsoft.EntityFrameworkCore;

namespace BLL.Services;

public class FlatService : IFlatService
{
    private readonly AppDbContext _context;
    private readonly IMapper _mapper;

    public FlatService(AppDbContext context, IMapper mapper)
    {
        _context = context;
        _mapper = mapper;
    }

    /// <summary>
    /// Include loads the landlord and every expense in the same query; without it, FlatDTO.Landlord
    /// and Expenses would not be loaded here.
    /// </summary>
    private IQueryable<Flat> Flats => _context.Flats.Include(f => f.Landlord).Include(f => f.Expenses);

    public async Task<IEnumerable<FlatDTO>> GetAll()
    {
        return _mapper.Map<IEnumerable<FlatDTO>>(await Flats.ToListAsync());
    }

    public async Task<IEnumerable<FlatDTO>> GetAllByLandlordId(int landlordId)
    {
        return _mapper.Map<IEnumerable<FlatDTO>>(await Flats.Where(f => f.LandlordId == landlordId).ToListAsync());
    }

    public async Task<IEnumerable<FlatContractDTO>> GetAllWithContract()
    {
        return await GetWithActualContract(_context.RentalContracts);
    }

    public async Task<IEnumerable<FlatContractDTO>> GetAllWithContractByLandlordId(int landlordId)
    {
        // The landlord filter runs inside the database query, ahead of the date filter added in
        // GetWithActualContract.
        return await GetWithActualContract(_context.RentalContracts.Where(c => c.Flat!.LandlordId == landlordId));
    }

    public async Task<IEnumerable<FlatDTO>> GetAllByEmployeeId(int employeeId)
    {
        // Any contract qualifies, whether past, current or future; a flat is listed once, however
        // many contracts match.
        var flats = await Flats.Where(f => f.RentalContracts.Any(c => c.EmployeeId == employeeId)).ToListAsync();
        return _mapper.Map<IEnumerable<FlatDTO>>(flats);
    }

    public async Task<IEnumerable<FlatDTO>> GetAllByTenantId(int tenantId)
    {
        // As with employees, a tenant's past and future contracts count as well as the current
        // one.
        var flats = await Flats.Where(f => f.RentalContracts.Any(c => c.TenantId == tenantId)).ToListAsync();
        return _mapper.Map<IEnumerable<FlatDTO>>(flats);
    }

    public async Task<FlatDTO?> GetById(int id)
    {
        return _mapper.Map<FlatDTO?>(await Flats.FirstOrDefaultAsync(f => f.Id == id));
    }

    public async Task Create(FlatCreateDTO item)
    {
        var flat = _mapper.Map<Flat>(item);
        flat.CreateTime = flat.UpdateTime = DateTime.UtcNow;
        _context.Flats.Add(flat);
        await _context.SaveChangesAsync();
    }

    public async Task Update(FlatUpdateDTO item)
    {
        // Loaded without Landlord and Expenses; the edit changes only the flat's own fields.
        var flat = await _context.Flats.FindAsync(item.Id);
        _mapper.Map(item, flat);
        flat!.UpdateTime = DateTime.UtcNow;
        await _context.SaveChangesAsync();
    }

    public async Task Delete(int id)
    {
        // One DELETE on the flat row without loading it; an unknown id removes nothing.
        await _context.Flats.Where(f => f.Id == id).ExecuteDeleteAsync();
    }

    /// <summary>
    /// The flats of the contracts in force now, each with its contract and its rent: the sum of its expenses.
    /// </summary>
    private async Task<IEnumerable<FlatContractDTO>> GetWithActualContract(IQueryable<RentalContract> contracts)
    {
        // A single clock reading is used for the whole filter.
        var now = DateTime.UtcNow;
        // Both ends are inclusive. A flat with two contracts in force at once yields two entries,
        // and a flat with none is left out.
        var actualContracts = await contracts
            .Where(c => c.StartDate <= now && now <= c.EndDate)
            .Include(c => c.Tenant)
            .Include(c => c.Employee)
            .Include(c => c.Flat!.Landlord)
            .Include(c => c.Flat!.Expenses)
            .ToListAsync();
        // Rent example: expenses of 1200 and 150 give 1350, and a flat with no expenses gets 0.
        return actualContracts.Select(c => new FlatContractDTO
        {
            Flat = _mapper.Map<FlatDTO>(c.Flat),
            Rent = c.Flat!.Expenses.Sum(e => e.Value),
            ActualContract = _mapper.Map<RentalContractDTO>(c)
        }).ToList();
    }
}
