/*
 * Sends a ScopedId with a nullable bool through MediatR, where null is a distinct third state.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Printer.RequestsUpdatePrinter;

public record RequestUpdatePrinterHasHeatedChamber(
    ScopedId    Id,
    bool? Value
) : IRequest<BaseResponse>;
