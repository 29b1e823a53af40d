/*
 * Builds one MailMessage and one SmtpClient for each call, and disposes both once the send
 * finishes.
 */
using System.Net;
using System.Net.Mail;
using Microsoft.Extensions.Options;
using Web.Infrastructure.Settings;
using Web.Interfaces;

namespace Web.Services
{
    /// <summary>
    /// Sends HTML mail over SMTP with the server named in the "EmailSetting" settings.
    /// </summary>
    public class EmailService : IEmailService
    {
        private readonly EmailSetting _emailSetting;

        public EmailService(IOptions<EmailSetting> emailOptions)
        {
            _emailSetting = emailOptions.Value;
        }

        public async Task SendEmailAsync(string email, string subject, string message)
        {
            // The message string is sent as HTML, so callers supply markup.
            using var mail = new MailMessage(_emailSetting.From, email, subject, message) { IsBodyHtml = true };
            using var client = new SmtpClient(_emailSetting.Host, _emailSetting.Port);
            // Credentials are attached only when UserName is set; otherwise the server is used
            // without a login.
            if (!string.IsNullOrEmpty(_emailSetting.UserName))
            {
                client.Credentials = new NetworkCredential(_emailSetting.UserName, _emailSetting.Password);
            }
            await client.SendMailAsync(mail);
        }
    }
}
