/*
 * Summarizes an export file record: its name, the count of all entries and of successful ones, an
 * optional hash, and its creation time.
 */
using System.ComponentModel.DataAnnotations;

namespace Web.Models.API.ExportFiles
{
    public class ExportFilesVM
    {
        public int Id { get; set; }
        public string FileName { get; set; }
        public int CountAll { get; set; }
        public int CountSuccessful { get; set; }
        public string? Hash { get; set; }
        public long CreateTime { get; set; }
    }
}
