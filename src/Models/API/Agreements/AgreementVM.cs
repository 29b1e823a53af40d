/*
 * Response shape of an agreement, including the names of its stored files.
 */
namespace Web.Models.API.Agreements
{
    public class AgreementVM
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string? Description { get; set; }
        public AgreementType Type { get; set; }
        public long CreateTime { get; set; }
        public long? StartDate { get; set; }
        public long? EndDate { get; set; }
        /// <summary>
        /// Starts as an empty list, so it is not null even before the controller fills it.
        /// </summary>
        public List<string> FileNames { get; set; } = new List<string>();
    }
}
