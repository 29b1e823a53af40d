/*
 * Adds the list of transactions it holds to the export file summary.
 */
using System.ComponentModel.DataAnnotations;
using Web.Models.API.Transactions;

namespace Web.Models.API.ExportFiles
{
    public class ExportFilesFullVM : ExportFilesVM
    {
        public IEnumerable<TransactionVM> Transactions { get; set; }
    }
}
