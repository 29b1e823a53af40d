/*
 * Entity Framework context that exposes seven entity sets, and Program registers it with SQLite.
 * Each property calls Set<T>() on every access, and every handle it returns shares this context's
 * change tracking.
 */
using DAL.Entities;
using Microsoft.EntityFrameworkCore;

namespace DAL;

public class AppDbContext : DbContext
{
    public AppDbContext(DbContextOptions<AppDbContext> options) : base(options)
    {
    }

    public DbSet<User> Users => Set<User>();
    public DbSet<Flat> Flats => Set<Flat>();
    public DbSet<Expenses> Expenses => Set<Expenses>();
    public DbSet<RentalContract> RentalContracts => Set<RentalContract>();
    public DbSet<Agreement> Agreements => Set<Agreement>();
    public DbSet<Document> Documents => Set<Document>();
    public DbSet<Equipment> Equipments => Set<Equipment>();
}
