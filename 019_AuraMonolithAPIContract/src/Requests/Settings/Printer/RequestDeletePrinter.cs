/*
 * Declares a MediatR request naming one printer by ScopedId, typed to return a BaseResponse with
 * no payload.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models;
using Aura.Models.DTO;
using Aura.Models.DTO.Settings;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Printer
{
    public record RequestDeletePrinter(ScopedId Id) : MediatR.IRequest<BaseResponse>;
}
