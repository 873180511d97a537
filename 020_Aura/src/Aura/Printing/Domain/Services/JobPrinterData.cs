/*
 * Immutable job snapshot; PrinterData swaps in a new instance on every change.
 */
namespace Aura.Printing.Domain.Services
{
    public record JobPrinterData(System.Guid Id, double Progress, API.Contract.JobState JobState, int ErrorCount, ErrorPrinterData? LastError=null);
}
