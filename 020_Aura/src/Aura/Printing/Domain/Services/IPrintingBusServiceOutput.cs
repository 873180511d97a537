/*
 * Declares outbound calls for job invocation, start and state changes and for printer create,
 * update and delete, plus two printer data queries. Both queries return nullable responses, so
 * callers must handle null.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal;
using Aura.Printing.Domain.Entities;
using PrinterModel = Aura.Printing.Domain.Entities.PrinterModel;

namespace Aura.Printing.Domain.Services;

public interface IPrintingBusServiceOutput
{
    Task InvokeJobAsync(Job job, Source source);
    Task JobStart(Job job, Source source, string? codePath);
    Task ChangeJobStateAsync(Job job, JobState jobState);
    
    // Printer
    Task OnCreatePrinterAsync(Printer printer);
    Task OnUpdatePrinterAsync(Printer printer);
    Task OnDeletePrinterAsync(Printer printer);
    Task<PrinterDataResponse?> GetPrinterDataAsync(Guid printerId);
    Task<PrinterErrorDataResponse?> GetPrinterErrorDataAsync(Guid printerId);
}
