/*
 * Declares a MediatR request holding a printer ScopedId, typed to return a payload-free
 * BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Printer
{
    public record RequestFixChangesPrinter(ScopedId Id) : MediatR.IRequest<BaseResponse>;
}
