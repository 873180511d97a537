/*
 * Another MediatR request that holds only an Id and yields a BaseResponse. Because it is a record,
 * two instances with equal Ids compare equal.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.ExtruderC.RequestsCommitExtruderC
{
    public record RequestCommitExtruderCFiberRestartLength : IRequest<BaseResponse>
    {
        public RequestCommitExtruderCFiberRestartLength(ScopedId Id)
        {
            this.Id = Id;
        }
        /// <summary>
        /// The property is init-only, so once the record is built, a copy with another Id can only
        /// come from a with expression.
        /// </summary>
        public ScopedId Id { get; init; }

        public void Deconstruct(out ScopedId Id)
        {
            Id = this.Id;
        }
    }
}
