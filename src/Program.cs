/*
 * Builds and runs the web API. It binds the settings and registers SQLite, AutoMapper, the scoped
 * services, Quartz and JWT bearer authentication. It then makes sure the database exists and seeds
 * an admin before the request pipeline starts. AppSettings and AuthSetting are each read eagerly
 * for values needed at startup, and they are also registered as options for the services.
 */
using API.Infrastructure;
using BLL.Helpers;
using BLL.Interfaces;
using BLL.Interfaces.Validation;
using BLL.Services;
using Common.Enums;
using DAL;
using DAL.Entities;
using DAL.Interfaces;
using Microsoft.AspNetCore.Authentication.JwtBearer;
using Microsoft.EntityFrameworkCore;
using Microsoft.IdentityModel.Tokens;
using Quartz;
using Web.Infrastructure.Settings;
using Web.Interfaces;
using Web.Services;

var builder = WebApplication.CreateBuilder(args);

var appSettingsSection = builder.Configuration.GetSection(nameof(AppSettings));
// Read once here because the CORS origin and the admin seed's salt are needed before any service
// is resolved.
var appSettings = appSettingsSection.Get<AppSettings>()!;
var authSection = builder.Configuration.GetSection(nameof(AuthSetting));
var authSetting = authSection.Get<AuthSetting>()!;
builder.Services.Configure<AppSettings>(appSettingsSection);
builder.Services.Configure<AuthSetting>(authSection);
builder.Services.Configure<EmailSetting>(builder.Configuration.GetSection(nameof(EmailSetting)));

builder.Services.AddDbContext<AppDbContext>(options =>
    options.UseSqlite(builder.Configuration.GetConnectionString("DefaultConnection")));
builder.Services.AddAutoMapper(typeof(PLMappingProfile));

builder.Services.AddScoped<ITokenService, TokenService>();
builder.Services.AddScoped<IFileService, FileService>();
builder.Services.AddScoped<IEmailService, EmailService>();
builder.Services.AddScoped<ILoginService, LoginService>();
builder.Services.AddScoped<IEmployeeService, EmployeeService>();
builder.Services.AddScoped<IFlatService, FlatService>();
builder.Services.AddScoped<IExpensesService, ExpensesService>();
builder.Services.AddScoped<IAgreementService, AgreementService>();
builder.Services.AddScoped<IValidationAgreementService, ValidationAgreementService>();
builder.Services.AddScoped<IDocumentService, DocumentService>();
builder.Services.AddScoped<IEquipmentService, EquipmentService>();
builder.Services.AddScoped<ISheduleService, SheduleService>();

builder.Services.AddQuartz();
// Resolves the Quartz scheduler once by blocking on the async factory, then shares it as a
// singleton IScheduler.
builder.Services.AddSingleton(provider =>
    provider.GetRequiredService<ISchedulerFactory>().GetScheduler().GetAwaiter().GetResult());

builder.Services.AddAuthentication(JwtBearerDefaults.AuthenticationScheme)
    .AddJwtBearer(options =>
    {
        options.TokenValidationParameters = new TokenValidationParameters
        {
            ValidateIssuer = true,
            ValidIssuer = authSetting.Issuer,
            ValidateAudience = true,
            ValidAudience = authSetting.Audience,
            ValidateLifetime = true,
            ValidateIssuerSigningKey = true,
            IssuerSigningKey = authSetting.GetSymmetricSecurityKey()
        };
    });

builder.Services.AddControllers()
    .ConfigureApiBehaviorOptions(options => options.SuppressModelStateInvalidFilter = true);
builder.Services.AddCors(options => options.AddDefaultPolicy(policy =>
    policy.WithOrigins(appSettings.AdminPanelUrl).AllowAnyHeader().AllowAnyMethod()));

var app = builder.Build();

using (var scope = app.Services.CreateScope())
{
    var context = scope.ServiceProvider.GetRequiredService<AppDbContext>();
    // Creates the schema from the model when the database is missing, and does nothing to an
    // existing database.
    context.Database.EnsureCreated();
    // Seeds one admin only when no Admin-role user exists, using the Email and Password from the
    // Admin section. The hash uses the same GlobalSalt as LoginService, so these credentials can
    // log in.
    if (!context.Users.Any(u => u.Role == Role.Admin))
    {
        var admin = builder.Configuration.GetSection("Admin");
        context.Users.Add(new User
        {
            FirstName = "Admin",
            LastName = "Admin",
            Email = admin["Email"]!,
            PasswordHash = PasswordHelper.HashPassword(admin["Password"]!, appSettings.GlobalSalt),
            Role = Role.Admin,
            Status = UserStatus.Active,
            CreateTime = DateTime.UtcNow,
            UpdateTime = DateTime.UtcNow
        });
        context.SaveChanges();
    }
}

// CORS runs first, then authentication before authorization, so the user is known by the time
// policies run.
app.UseCors();
app.UseAuthentication();
app.UseAuthorization();
app.MapControllers();

app.Run();

public partial class Program { }
