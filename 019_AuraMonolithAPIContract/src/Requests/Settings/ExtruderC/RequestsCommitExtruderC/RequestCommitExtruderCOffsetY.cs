/*
 * A MediatR request that holds only an Id and is answered with a BaseResponse. The constructor
 * stores the Id exactly as given.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.ExtruderC.RequestsCommitExtruderC
{
    public record RequestCommitExtruderCOffsetY : IRequest<BaseResponse>
    {
        public RequestCommitExtruderCOffsetY(ScopedId Id)
        {
            this.Id = Id;
        }
        public ScopedId Id { get; init; }

        /// <summary>
        /// Supports positional patterns such as RequestCommitExtruderCOffsetY(var id).
        /// </summary>
        public void Deconstruct(out ScopedId Id)
        {
            Id = this.Id;
        }
    }
}
