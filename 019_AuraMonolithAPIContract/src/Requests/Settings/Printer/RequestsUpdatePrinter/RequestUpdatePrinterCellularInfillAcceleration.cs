/*
 * A MediatR request that pairs a ScopedId with a nullable int and expects a BaseResponse reply.
 */
using Aura.API.Contract;

namespace Aura.Monolith.API.Contract.Requests.Settings.Printer.RequestsUpdatePrinter
{
    public record class RequestUpdatePrinterCellularInfillAcceleration(ScopedId Id, int? Value) : MediatR.IRequest<Aura.API.Contract.Internal.BaseResponse.BaseResponse>;
}
