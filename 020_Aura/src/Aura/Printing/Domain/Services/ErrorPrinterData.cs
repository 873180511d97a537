/*
 * Immutable pair of an error id and its optional message text.
 */
namespace Aura.Printing.Domain.Services
{
    public record ErrorPrinterData(System.Guid Id, string? Message);
}
