/*
 * Archived job summary: id, optional finish time and error count.
 */
namespace Aura.Printing.Domain.Services
{
    public record JobPrinterArchiveData(System.Guid Id, System.DateTime? FinishedAt, int ErrorCount);
}
