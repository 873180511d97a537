/*
 * Record request for MediatR with a ScopedId and a three-state bool? Value, answered by a
 * BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Printer.RequestsUpdatePrinter;

public record RequestUpdatePrinterUseRelativeExtrusionDistances
(
    ScopedId Id,
    bool? Value
) : IRequest<BaseResponse>;
