/*
 * Lists and saves files for each entity id inside a named folder.
 */
namespace Web.Interfaces;

public interface IFileService
{
    List<string> GetFileNames(int id, string folder);
    Task SaveFilesAsync(List<IFormFile>? files, string folder, int id);
}
