using System.Security.Cryptography;
using System.Text;

namespace BLL.Helpers;

public static class PasswordHelper
{
    /// <summary>
    /// The one hash of a password that is stored and compared, salted with AppSettings.GlobalSalt.
    /// </summary>
    public static string HashPassword(string password, string globalSalt)
    {
        var hash = Rfc2898DeriveBytes.Pbkdf2(password, Encoding.UTF8.GetBytes(globalSalt), 100000, HashAlgorithmName.SHA256, 32);
        return Convert.ToBase64String(hash);
    }
}
