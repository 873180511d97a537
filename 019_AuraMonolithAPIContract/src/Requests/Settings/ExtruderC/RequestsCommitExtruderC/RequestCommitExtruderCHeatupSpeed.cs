/*
 * A MediatR request that holds only an Id and is answered with a BaseResponse. It has the same
 * shape as the other commit requests and differs only in its type, which MediatR uses to pick the
 * handler.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.ExtruderC.RequestsCommitExtruderC
{
    public record RequestCommitExtruderCHeatupSpeed : IRequest<BaseResponse>
    {
        public RequestCommitExtruderCHeatupSpeed(ScopedId Id)
        {
            this.Id = Id;
        }
        public ScopedId Id { get; init; }

        /// <summary>
        /// Mirrors the constructor's single parameter, so positional patterns bind the Id.
        /// </summary>
        public void Deconstruct(out ScopedId Id)
        {
            Id = this.Id;
        }
    }
}
