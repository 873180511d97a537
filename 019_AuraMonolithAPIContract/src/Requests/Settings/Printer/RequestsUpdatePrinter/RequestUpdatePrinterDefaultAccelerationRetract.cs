/*
 * Positional record sent through MediatR whose init-only Id and nullable double Value make two
 * requests equal when both match.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Printer.RequestsUpdatePrinter;

public record RequestUpdatePrinterDefaultAccelerationRetract
(
    ScopedId Id,
    double? Value
) : IRequest<BaseResponse>;
