/*
 * Issues access and refresh tokens for a user id and role, and returns the refresh lifetime as a
 * TimeSpan.
 */
using Web.Models.API.Guest;

namespace Web.Interfaces;

public interface ITokenService
{
    TokenVM GeneratePairTokens(int id, Role role);
    string GenerateAccessToken(int id, Role role);
    string GetAccessTokenByRefresh(string refresh, int id, Role role);
    TimeSpan GetRefreshTokenLifeTimeInMinutes();
}
