/*
 * A MediatR request of a ScopedId and a nullable bool; its handler answers with a BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Printer.RequestsUpdatePrinter;

public record RequestUpdatePrinterHasHeatedTable(
    ScopedId    Id,
    bool? Value
) : IRequest<BaseResponse>;
