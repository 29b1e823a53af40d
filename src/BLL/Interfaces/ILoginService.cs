using BLL.DTO.Users;

namespace BLL.Interfaces;

public interface ILoginService
{
    Task<UserDTO?> Login(string email, string password);
    Task UpdateRefreshToken(int userId, string refreshToken, TimeSpan refreshTokenLifetime);
    Task<UserDTO?> VerifyRefreshToken(string refreshToken);
    /// <returns>The new password, or null when no user has that email.</returns>
    Task<string?> ResetPassword(string email);
}
