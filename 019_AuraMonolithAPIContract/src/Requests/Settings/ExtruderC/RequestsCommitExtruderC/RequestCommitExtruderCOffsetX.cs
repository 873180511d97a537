/*
 * A MediatR request that returns a BaseResponse and whose only data is the ScopedId passed to the
 * constructor.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.ExtruderC.RequestsCommitExtruderC
{
    public record RequestCommitExtruderCOffsetX : IRequest<BaseResponse>
    {
        public RequestCommitExtruderCOffsetX(ScopedId Id)
        {
            this.Id = Id;
        }
        /// <summary>
        /// As the record's only member, this property alone decides record equality and appears in
        /// ToString.
        /// </summary>
        public ScopedId Id { get; init; }

        public void Deconstruct(out ScopedId Id)
        {
            Id = this.Id;
        }
    }
}
