/*
 * SMTP server settings; when UserName is empty, EmailService sends without credentials.
 */
namespace Web.Infrastructure.Settings;

public class EmailSetting
{
    public string Host { get; set; }
    public int Port { get; set; }
    public string From { get; set; }
    public string? UserName { get; set; }
    public string? Password { get; set; }
}
