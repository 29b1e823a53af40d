/*
 * The file summary plus the transactions that point to it by ExportFilesId.
 */
using BLL.DTO.Transactions;

namespace BLL.DTO.ExportFiles;

public class ExportFilesFullDTO : ExportFilesDTO
{
    public IEnumerable<TransactionDTO> Transactions { get; set; }
}
