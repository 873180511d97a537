/*
 * Pairs a ScopedId with a nullable double in a MediatR request answered by a BaseResponse, so null
 * can be sent as well as a number.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Printer.RequestsUpdatePrinter
{
    public record RequestUpdatePrinterAdditionalRetract(ScopedId Id, double? Value) : IRequest<BaseResponse>;
}
