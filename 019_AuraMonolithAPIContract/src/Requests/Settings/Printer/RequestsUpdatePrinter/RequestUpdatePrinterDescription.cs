/*
 * A MediatR request that pairs a scoped identifier with a string Value for the description and
 * expects a BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Printer.RequestsUpdatePrinter
{
    public record RequestUpdatePrinterDescription(
       ScopedId Id,
       string Value) : IRequest<BaseResponse>;
}
