/*
 * MediatR request carrying a ScopedId and a nullable double; its handler must return a
 * BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Printer.RequestsUpdatePrinter;

public record RequestUpdatePrinterAreaSizeY
(
    ScopedId Id,
    double? Value
) : IRequest<BaseResponse>;
