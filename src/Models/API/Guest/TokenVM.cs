/*
 * The access and refresh token pair that ITokenService.GeneratePairTokens returns.
 */
namespace Web.Models.API.Guest;

public class TokenVM
{
    public TokenVM(string accessToken, string refreshToken)
    {
        AccessToken = accessToken;
        RefreshToken = refreshToken;
    }

    public string AccessToken { get; set; }
    public string RefreshToken { get; set; }
}
