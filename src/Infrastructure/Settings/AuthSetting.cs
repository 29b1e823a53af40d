/*
 * Bound from the AuthSetting configuration section. Program validates JWTs against Issuer,
 * Audience and the key built from Key.
 */
using System.Text;
using Microsoft.IdentityModel.Tokens;

namespace Web.Infrastructure.Settings;

public class AuthSetting
{
    public string Issuer { get; set; }
    public string Audience { get; set; }
    public string Key { get; set; }
    /// <summary>Access token lifetime in minutes.</summary>
    public int Lifetime { get; set; }
    /// <summary>Refresh token lifetime in minutes.</summary>
    public int RefreshTokenLifetime { get; set; }

    /// <summary>
    /// Each call wraps the UTF-8 bytes of Key in a new key object.
    /// </summary>
    public SymmetricSecurityKey GetSymmetricSecurityKey()
    {
        return new SymmetricSecurityKey(Encoding.UTF8.GetBytes(Key));
    }
}
