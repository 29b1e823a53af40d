/*
 * Serves the anonymous account endpoints under api/Guest: email login, access-token refresh,
 * password reset and an admin-only test email. Login checks credentials through the login service,
 * issues an access and refresh token pair, and stores the refresh token with its lifetime. The
 * refresh endpoint later resolves that refresh token to a user before issuing a new access token.
 * Password reset asks the login service for a new password and emails it to the given address.
 */
using AutoMapper;
using BLL.Interfaces;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Web.Helpers;
using Web.Interfaces;
using Web.Models.API.Guest;

namespace Web.Controllers.API;

/// <summary>
/// AllowAnonymous on the class lets every action run without a token, so Test has to check the
/// caller's role itself.
/// </summary>
[AllowAnonymous]
[ApiController]
[Route("api/[controller]")]
public class GuestController : ControllerBase
{
    private readonly ILoginService _loginService;
    private readonly ITokenService _tokenService;
    private readonly ErrorHelper _errorHelper = new ErrorHelper();
    private readonly UserHelper _userHelper = new UserHelper();
    private readonly IEmailService _emailService;
    private readonly IMapper _mapper;
    private readonly ILogger<GuestController> _logger;

    public GuestController(ILoginService loginService, ITokenService tokenService, IEmailService emailService,
        IMapper mapper, ILogger<GuestController> logger)
    {
        _loginService = loginService;
        _tokenService = tokenService;
        _emailService = emailService;
        _mapper = mapper;
        _logger = logger;
    }

    //POST api/Guest/LoginEmail
    [HttpPost]
    [Route("LoginEmail")]
    [Produces("application/json")]
    [ProducesResponseType(typeof(TokenVM), 200)]
    [ProducesResponseType(typeof(ErrorModel), 400)]
    [ProducesResponseType(typeof(string), 500)]
    public async Task<IActionResult> LoginEmail(LoginEmailVM item)
    {
        if (!ModelState.IsValid)
        {
            return BadRequest(_errorHelper.WrongData);
        }
        // When the login service returns null, the response is the same WrongData error used for
        // malformed input.
        var userDTO = await _loginService.Login(item.Email, item.Password);
        if (userDTO == null)
        {
            return BadRequest(_errorHelper.WrongData);
        }
        // Tokens are generated from the user's id and role, so the role claim comes from the user
        // record at login time.
        var tokenVM = _tokenService.GeneratePairTokens(userDTO.Id, userDTO.Role);
        var refreshTokenLifetime = _tokenService.GetRefreshTokenLifeTimeInMinutes();
        // The refresh token is stored for the user with the lifetime reported by the token service
        // before the pair is returned.
        await _loginService.UpdateRefreshToken(userId: userDTO.Id, refreshToken: tokenVM.RefreshToken, refreshTokenLifetime: refreshTokenLifetime);
        return Ok(tokenVM);
    }

    //GET api/Guest/UpdateAccessToken
    [HttpGet]
    [Route("UpdateAccessToken")]
    [Produces("application/json")]
    [ProducesResponseType(typeof(string), 200)]
    [ProducesResponseType(401)]
    [ProducesResponseType(typeof(string), 500)]
    public async Task<IActionResult> UpdateAccessToken(string refreshToken)
    {
        // A refresh token that VerifyRefreshToken does not resolve to a user is logged as a
        // warning and answered with 401. Otherwise only a new access token is returned, and the
        // caller keeps its refresh token.
        var user = await _loginService.VerifyRefreshToken(refreshToken);
        if (user == null)
        {
            _logger.LogWarning("Refresh Token isn't valid");
            return Unauthorized();
        }
        var accessToken = _tokenService.GetAccessTokenByRefresh(refreshToken, user.Id, user.Role);
        return Ok(accessToken);
    }

    //POST api/Guest/ResetPassword
    [HttpPost]
    [Route("ResetPassword")]
    [Produces("application/json")]
    [ProducesResponseType(200)]
    [ProducesResponseType(typeof(ErrorModel), 400)]
    [ProducesResponseType(typeof(string), 500)]
    public async Task<IActionResult> ResetPassword(ResetPasswordVM item)
    {
        if (!ModelState.IsValid)
        {
            return BadRequest(_errorHelper.WrongData);
        }

        // The login service generates the new password; it reaches the user only through the email
        // sent below.
        var newPassword = await _loginService.ResetPassword(item.Email);
        
        // A null result stops before any email is sent and returns the WrongData error.
        if(newPassword == null)
        {
            return BadRequest(_errorHelper.WrongData);
        }
        var message = _userHelper.GetMessageForResetPassword(newPassword);
        await _emailService.SendEmailAsync(item.Email, "HMGT: Resetowanie hasła", message);
        return Ok();
    }

    //GET test
    [HttpGet]
    [Route("Test")]
    [Produces("application/json")]
    [ProducesResponseType(200)]
    [ProducesResponseType(typeof(ErrorModel), 400)]
    [ProducesResponseType(401)]
    [ProducesResponseType(typeof(string), 500)]
    public async Task<IActionResult> Test()
    {
        // An authenticated non-admin gets 403 through Forbid, and a caller without a valid
        // identity gets 401.
        if (!User.IsInRole(nameof(Role.Admin)))
        {
            return User.Identity?.IsAuthenticated == true ? Forbid() : Unauthorized();
        }
        // Builds a sample monthly payment reminder from fixed arguments and sends it to a fixed
        // address. Nothing from the request is used.
        string message = _userHelper.GetMessageForMonthlyPaymentNotify(5487, new DateTime(2025, 3, 8), "Testowa");
        await _emailService.SendEmailAsync("tester@mail.example", "HMGT: Przypomnienie o nadchodzącym terminie płatności za wynajem", message);

        return Ok();
    }

}
