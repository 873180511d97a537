/*
 * Pairs a ScopedId with a nullable double in a MediatR request answered by a BaseResponse; as a
 * record, requests with equal fields compare equal.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Printer.RequestsUpdatePrinter
{
    public record RequestUpdatePrinterAreaSizeZ(ScopedId Id, double? Value) : IRequest<BaseResponse>;
}
