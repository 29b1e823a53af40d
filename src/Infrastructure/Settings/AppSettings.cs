/*
 * Holds configuration strings for a salt, a token secret, the file storage root, the anonymous
 * user name and an admin panel URL.
 */
namespace Web.Infrastructure.Settings;

public class AppSettings
{
    public string GlobalSalt { get; set; }
    public string Secret { get; set; }
    public string FileStoragePath { get; set; }
    public string NameOfAnonymousUser { get; set; }
    public string AdminPanelUrl { get; set; }
}
