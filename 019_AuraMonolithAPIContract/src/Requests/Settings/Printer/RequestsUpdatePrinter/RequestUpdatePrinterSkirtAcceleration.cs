/*
 * Sends a ScopedId with an optional integer Value through MediatR and expects a BaseResponse back.
 */
using Aura.API.Contract;

namespace Aura.Monolith.API.Contract.Requests.Settings.Printer.RequestsUpdatePrinter
{
    public record class RequestUpdatePrinterSkirtAcceleration(ScopedId Id, int? Value) : MediatR.IRequest<Aura.API.Contract.Internal.BaseResponse.BaseResponse>;
}
