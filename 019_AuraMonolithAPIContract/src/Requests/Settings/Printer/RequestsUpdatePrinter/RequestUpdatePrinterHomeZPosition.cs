/*
 * Bundles a ScopedId with a nullable double as a value-compared record sent through MediatR.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Printer.RequestsUpdatePrinter;

public record RequestUpdatePrinterHomeZPosition(
    ScopedId    Id,
    double? Value
) : IRequest<BaseResponse>;
