/*
 * Carries only a ScopedId as a MediatR request, so sending it through the mediator yields a
 * BaseResponse and no value travels with it.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Printer.RequestsCommitPrinter
{
    public record RequestCommitPrinterHomeYPosition(ScopedId Id) : IRequest<BaseResponse>;
}
