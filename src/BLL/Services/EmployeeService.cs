/*
 * Manages staff users, the User rows with the Admin or Employee role, over the EF Core context.
 * Reads, updates, blocking and deletes all go through the Employees query, so ids of other users
 * are not found by them. Create inserts whatever role the input carries, and hashes the password
 * with the global salt from AppSettings before saving.
 */
using AutoMapper;
using BLL.DTO.Employees;
using BLL.Helpers;
using BLL.Interfaces;
using Common.Enums;
using DAL;
using DAL.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Options;
using Web.Infrastructure.Settings;

namespace BLL.Services;

public class EmployeeService : IEmployeeService
{
    private readonly AppDbContext _context;
    private readonly IMapper _mapper;
    private readonly AppSettings _appSettings;

    public EmployeeService(AppDbContext context, IMapper mapper, IOptions<AppSettings> appSettings)
    {
        _context = context;
        _mapper = mapper;
        _appSettings = appSettings.Value;
    }

    /// <summary>
    /// Filtering here keeps landlords and tenants out of every query that starts from it.
    /// </summary>
    private IQueryable<User> Employees => _context.Users.Where(u => u.Role == Role.Admin || u.Role == Role.Employee);

    public async Task<IEnumerable<EmployeeDTO>> GetAll()
    {
        return _mapper.Map<IEnumerable<EmployeeDTO>>(await Employees.ToListAsync());
    }

    public async Task<EmployeeDTO?> GetById(int id)
    {
        return _mapper.Map<EmployeeDTO?>(await Employees.FirstOrDefaultAsync(u => u.Id == id));
    }

    public async Task Create(EmployeeCreateDTO item)
    {
        var user = _mapper.Map<User>(item);
        // Replacing the mapped value with the PBKDF2 hash keeps the received text out of the
        // database.
        user.PasswordHash = PasswordHelper.HashPassword(item.PasswordHash, _appSettings.GlobalSalt);
        // Both timestamps start out equal.
        user.CreateTime = user.UpdateTime = DateTime.UtcNow;
        _context.Users.Add(user);
        await _context.SaveChangesAsync();
    }

    public async Task Update(EmployeeUpdateDTO item)
    {
        var user = await Employees.FirstOrDefaultAsync(u => u.Id == item.Id);
        // The profile skips null members, so an omitted name, position, phone or comment stays as
        // stored.
        _mapper.Map(item, user);
        user!.UpdateTime = DateTime.UtcNow;
        await _context.SaveChangesAsync();
    }

    public async Task Block(int id, bool blocked)
    {
        var user = await Employees.FirstOrDefaultAsync(u => u.Id == id);
        // true sets Blocked and false sets Active, whatever the status was before.
        user!.Status = blocked ? UserStatus.Blocked : UserStatus.Active;
        user.UpdateTime = DateTime.UtcNow;
        await _context.SaveChangesAsync();
    }

    public async Task Delete(int id)
    {
        // A single DELETE limited to staff roles; an id belonging to a landlord or tenant deletes
        // nothing.
        await Employees.Where(u => u.Id == id).ExecuteDeleteAsync();
    }
}
