/*
 * Issues signed JWT access tokens and random refresh tokens using auth settings taken once in the
 * constructor. GeneratePairTokens combines GenerateAccessToken, which puts the user id and role
 * name into an HMAC-SHA256 token, with GenerateRefreshToken, which returns 32 random bytes as
 * base64. GetAccessTokenByRefresh reuses GenerateAccessToken, and the refresh lifetime is read
 * from the same settings.
 */
using Common.Enums;
using Microsoft.IdentityModel.Tokens;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using System.Security.Cryptography;
using Web.Infrastructure.Settings;
using Microsoft.Extensions.Options;
using Web.Interfaces;
using Web.Models.API.Guest;

namespace Web.Services
{
    public class TokenService : ITokenService
    {
        /// <summary>
        /// Issuer, audience, both lifetimes and the signing key all come from this settings object.
        /// </summary>
        public AuthSetting _authSetting { get; }
        public TokenService(IOptions<AuthSetting> authOptions)
        {
            _authSetting = authOptions.Value;
        }

        public TokenVM GeneratePairTokens(int id, Role role)
        {
            string accessToken = GenerateAccessToken(id, role);
            string refreshToken = GenerateRefreshToken();

            TokenVM modelView = new(accessToken, refreshToken);

            return modelView;
        }

        public string GenerateAccessToken(int id, Role role)
        {
            // If role is not a defined Role value, GetName returns null and the Claim constructor
            // below throws ArgumentNullException.
            string roleName = Enum.GetName(typeof(Role), role)!;

            // The id appears twice, as the default name claim and as a custom "Id" claim. The role
            // goes in as its enum member name.
            var claims = new List<Claim>
            {
                new(ClaimsIdentity.DefaultNameClaimType, id.ToString()),
                new("Id", id.ToString()),
                new(ClaimsIdentity.DefaultRoleClaimType, roleName)
            };
            var now = DateTime.UtcNow;
            var issuer = _authSetting.Issuer;
            var audience = _authSetting.Audience;
            // Valid from now until now plus Lifetime minutes: with Lifetime 30, a token issued at
            // 12:00 UTC expires at 12:30 UTC.
            JwtSecurityToken jwt = new(
                issuer: issuer,                                                     // издатель
                audience: audience,                                                 // потребитель
                claims: claims,                                                     // нагрузка
                notBefore: now,                                                     // когда начинает действовать
                expires: now.Add(TimeSpan.FromMinutes(_authSetting.Lifetime)),      // когда истекает
                signingCredentials: new SigningCredentials(                         // учетные данные для ключа
                                                            _authSetting.GetSymmetricSecurityKey(),     // ключ подписи
                                                            SecurityAlgorithms.HmacSha256               // указывается алгоритм хеширования
                )
            );
            string encodedJwt = new JwtSecurityTokenHandler().WriteToken(jwt);
            return encodedJwt;
        }
        private string GenerateRefreshToken()
        {
            // 32 bytes from the cryptographic generator become a 44-character base64 string ending
            // in one '=', and it carries no user data.
            byte[] randomNumber = new byte[32];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(randomNumber);
                string refreshToken = Convert.ToBase64String(randomNumber);
                return refreshToken;
            }
        }
        public string GetAccessTokenByRefresh(string refresh, int id, Role role)
        {
            return GenerateAccessToken(id, role);
        }
        /// <summary>
        /// Turns RefreshTokenLifetime minutes into a TimeSpan, so 10080 gives 7 days.
        /// </summary>
        public TimeSpan GetRefreshTokenLifeTimeInMinutes()
        {
            TimeSpan refreshTokenLifetime = TimeSpan.FromMinutes(_authSetting.RefreshTokenLifetime);
            return refreshTokenLifetime;
        }
    }
}
