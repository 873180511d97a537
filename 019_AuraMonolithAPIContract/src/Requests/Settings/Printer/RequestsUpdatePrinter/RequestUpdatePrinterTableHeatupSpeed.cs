/*
 * Pairs a ScopedId with a nullable double Value in a MediatR request answered by a BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Printer.RequestsUpdatePrinter
{
    public record RequestUpdatePrinterTableHeatupSpeed(ScopedId Id, double? Value) : IRequest<BaseResponse>;
}
