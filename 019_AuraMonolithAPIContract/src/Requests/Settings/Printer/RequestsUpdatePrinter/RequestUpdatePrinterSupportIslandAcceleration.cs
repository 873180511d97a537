/*
 * A record request for MediatR carrying a ScopedId and a nullable int, resolved to a BaseResponse.
 */
using Aura.API.Contract;

namespace Aura.Monolith.API.Contract.Requests.Settings.Printer.RequestsUpdatePrinter
{
    public record class RequestUpdatePrinterSupportIslandAcceleration(ScopedId Id, int? Value) : MediatR.IRequest<Aura.API.Contract.Internal.BaseResponse.BaseResponse>;
}
