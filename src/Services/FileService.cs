/*
 * Stores and lists attachments on disk under AppSettings.FileStoragePath, with one directory per
 * folder name and entity id. GetFileNames and SaveFilesAsync both build that path through
 * GetDirectory.
 */
using Microsoft.Extensions.Options;
using Web.Infrastructure.Settings;
using Web.Interfaces;

namespace Web.Services
{
    /// <summary>
    /// Keeps uploaded files as {FileStoragePath}/{folder}/{id}/{file name}.
    /// </summary>
    public class FileService : IFileService
    {
        private readonly AppSettings _appSettings;

        public FileService(IOptions<AppSettings> appSettings)
        {
            _appSettings = appSettings.Value;
        }

        public List<string> GetFileNames(int id, string folder)
        {
            var directory = GetDirectory(id, folder);
            // A missing directory means there are no files, so it yields an empty list rather than
            // an error.
            if (!Directory.Exists(directory))
            {
                return new List<string>();
            }
            return Directory.GetFiles(directory).Select(Path.GetFileName).ToList()!;
        }

        public async Task SaveFilesAsync(List<IFormFile>? files, string folder, int id)
        {
            // Null or empty input returns before any directory is created.
            if (files == null || files.Count == 0)
            {
                return;
            }
            var directory = GetDirectory(id, folder);
            Directory.CreateDirectory(directory);
            foreach (var file in files)
            {
                // Only the last name segment of the upload is kept, and File.Create overwrites any
                // existing file with the same name.
                await using var stream = File.Create(Path.Combine(directory, Path.GetFileName(file.FileName)));
                await file.CopyToAsync(stream);
            }
        }

        private string GetDirectory(int id, string folder)
        {
            // Slashes are trimmed from both ends of folder, so "/docs/" and "docs" give the same
            // path.
            return Path.Combine(_appSettings.FileStoragePath, folder.Trim('/'), id.ToString());
        }
    }
}
