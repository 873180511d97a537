/*
 * MediatR request naming a source printer, an optional nullable target and an export path,
 * answered with ExportPrinterResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Printer;

public record RequestOverwriteApPrinter(
    ScopedId SourcePrinterId,
    ScopedId? TargetApPrinterId,
    string ExportPath
) : IRequest<BaseResponse<ExportPrinterResponse>>;
