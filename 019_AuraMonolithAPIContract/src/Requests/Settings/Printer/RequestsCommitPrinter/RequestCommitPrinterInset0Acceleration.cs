/*
 * Holds just a ScopedId, like the other commit request, and is answered with a BaseResponse when
 * sent through MediatR.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Printer.RequestsCommitPrinter
{
    public record RequestCommitPrinterInset0Acceleration(ScopedId Id) : IRequest<BaseResponse>;
}
