/*
 * Carries a ScopedId and an optional integer through MediatR to a handler that answers with a
 * BaseResponse.
 */
using Aura.API.Contract;

namespace Aura.Monolith.API.Contract.Requests.Settings.Printer.RequestsUpdatePrinter
{
    public record class RequestUpdatePrinterBrimAcceleration(ScopedId Id, int? Value) : MediatR.IRequest<Aura.API.Contract.Internal.BaseResponse.BaseResponse>;
}
