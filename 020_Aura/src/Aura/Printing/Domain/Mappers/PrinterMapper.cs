/*
 * Builds a ResponsePrinter from a stored Printer plus the live in-memory data read by the
 * printer's Id. Without that data, the state is Disconnected, the error count is zero, and the
 * last error, last archive id and current job id are null.
 */
using System.Linq;
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Entities;
using Aura.Printing.Domain.Services;

namespace Aura.Printing.Domain.Mappers;

/// <summary>
/// <inheritdoc cref="IPrinterMapper"/>
/// </summary>
public class PrinterMapper : IPrinterMapper
{
    private readonly IPrinterInMemoryService _printerInMemoryService;

    public PrinterMapper(IPrinterInMemoryService printerInMemoryService)
    {
        _printerInMemoryService = printerInMemoryService;
    }

    /// <summary>
    /// <inheritdoc cref="IPrinterMapper.Map"/>
    /// </summary>
    public ResponsePrinter Map(Printer printer)
    {
        PrinterData? data = _printerInMemoryService.Read(printer.Id);

        // Job counts come from PrintJobs: the first is every job, and the second is only jobs
        // whose Order is not null. Description is set through the initializer.
        return new ResponsePrinter(
            printer.Id,
            printer.UserId,
            printer.CompanyId,
            printer.PrinterModelId,
            printer.Name,
            printer.SerialNumber,
            printer.HardwareVersion,
            printer.FirmwareVersion,
            printer.FirmwareType,
            data?.State ?? API.Contract.PrinterState.Disconnected,
            printer.CreationDate,
            printer.PrintJobs.Count(),
            printer.PrintJobs.Count(a => a.Order != null),
            data?.ErrorCount ?? 0,
            data?.LastError?.Message,
            data?.LastArchive?.Id,
            data?.Job?.Id,
            printer.LogsReady
        )
        {
            Description = printer.Description,
        };
    }
}
