/*
 * Authenticates users against the Users table and manages their refresh tokens and password
 * resets. Login and ResetPassword both hash with PasswordHelper and the single GlobalSalt from
 * AppSettings, so a stored hash matches only while that salt is unchanged. UpdateRefreshToken
 * stores a token with its expiry, and VerifyRefreshToken later uses it to find the user.
 */
using AutoMapper;
using BLL.DTO.Users;
using BLL.Helpers;
using BLL.Interfaces;
using Common.Enums;
using DAL;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Options;
using System.Security.Cryptography;
using Web.Infrastructure.Settings;

namespace BLL.Services;

public class LoginService : ILoginService
{
    private readonly AppDbContext _context;
    private readonly IMapper _mapper;
    private readonly AppSettings _appSettings;

    public LoginService(AppDbContext context, IMapper mapper, IOptions<AppSettings> appSettings)
    {
        _context = context;
        _mapper = mapper;
        _appSettings = appSettings.Value;
    }

    public async Task<UserDTO?> Login(string email, string password)
    {
        // The hash is computed first and compared inside the query, so a known email with a wrong
        // password, or a Blocked user, yields null.
        var passwordHash = PasswordHelper.HashPassword(password, _appSettings.GlobalSalt);
        var user = await _context.Users.FirstOrDefaultAsync(u =>
            u.Email == email && u.PasswordHash == passwordHash && u.Status != UserStatus.Blocked);
        return _mapper.Map<UserDTO?>(user);
    }

    public async Task UpdateRefreshToken(int userId, string refreshToken, TimeSpan refreshTokenLifetime)
    {
        // Precondition: userId must exist, because when FindAsync returns null the next line
        // throws.
        var user = await _context.Users.FindAsync(userId);
        user!.RefreshToken = refreshToken;
        user.RefreshTokenExpiryTime = DateTime.UtcNow.Add(refreshTokenLifetime);
        await _context.SaveChangesAsync();
    }

    public async Task<UserDTO?> VerifyRefreshToken(string refreshToken)
    {
        var now = DateTime.UtcNow;
        // Only a token whose expiry is still later than now matches, so an expired token returns
        // null just like an unknown one.
        var user = await _context.Users.FirstOrDefaultAsync(u =>
            u.RefreshToken == refreshToken && u.RefreshTokenExpiryTime > now);
        return _mapper.Map<UserDTO?>(user);
    }

    public async Task<string?> ResetPassword(string email)
    {
        var user = await _context.Users.FirstOrDefaultAsync(u => u.Email == email);
        if (user == null)
        {
            return null;
        }
        var newPassword = RandomNumberGenerator.GetString("abcdefghijkmnpqrstuvwxyzABCDEFGHJKLMNPQRSTUVWXYZ23456789", 12);
        user.PasswordHash = PasswordHelper.HashPassword(newPassword, _appSettings.GlobalSalt);
        user.UpdateTime = DateTime.UtcNow;
        await _context.SaveChangesAsync();
        // The plain password goes back to the caller and only its hash is stored; Blocked users
        // are not excluded here.
        return newPassword;
    }
}
