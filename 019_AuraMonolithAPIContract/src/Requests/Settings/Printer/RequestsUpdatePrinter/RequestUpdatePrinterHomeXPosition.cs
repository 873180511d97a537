/*
 * MediatR request with a ScopedId and a nullable double, answered with a BaseResponse once sent.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Printer.RequestsUpdatePrinter;

public record RequestUpdatePrinterHomeXPosition
(
    ScopedId Id,
    double? Value
) : IRequest<BaseResponse>;
