/*
 * A MediatR request that pairs a scoped identifier with a nullable double for DefaultJerkX and
 * expects a BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Printer.RequestsUpdatePrinter
{
    public record RequestUpdatePrinterDefaultJerkX(
       ScopedId Id,
       double? Value) : IRequest<BaseResponse>;
}
