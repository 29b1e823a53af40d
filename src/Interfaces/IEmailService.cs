/*
 * Sends one mail; EmailService implements it with an HTML body.
 */
namespace Web.Interfaces;

public interface IEmailService
{
    Task SendEmailAsync(string email, string subject, string message);
}
