/*
 * An immutable MediatR request holding a ScopedId and a nullable int, answered by a BaseResponse.
 */
using Aura.API.Contract;

namespace Aura.Monolith.API.Contract.Requests.Settings.Printer.RequestsUpdatePrinter
{
    public record class RequestUpdatePrinterInsetXFAcceleration(ScopedId Id, int? Value) : MediatR.IRequest<Aura.API.Contract.Internal.BaseResponse.BaseResponse>;
}
