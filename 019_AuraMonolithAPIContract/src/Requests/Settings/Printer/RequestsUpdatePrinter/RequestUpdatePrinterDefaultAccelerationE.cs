/*
 * A MediatR request that carries a scoped identifier and a nullable double for
 * DefaultAccelerationE, and whose response type is BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Printer.RequestsUpdatePrinter
{
    public record RequestUpdatePrinterDefaultAccelerationE(
       ScopedId Id,
       double? Value) : IRequest<BaseResponse>;
}
