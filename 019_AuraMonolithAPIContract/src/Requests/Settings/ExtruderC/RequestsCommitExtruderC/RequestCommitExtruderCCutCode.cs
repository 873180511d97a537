/*
 * Defines a MediatR request, answered with a BaseResponse, that carries only a ScopedId and no
 * value to apply.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.ExtruderC.RequestsCommitExtruderC
{
    public record RequestCommitExtruderCCutCode : IRequest<BaseResponse>
    {
        public RequestCommitExtruderCCutCode(ScopedId Id)
        {
            this.Id = Id;
        }
        public ScopedId Id { get; init; }

        /// <summary>
        /// Lets pattern matching take the Id apart by position, for example
        /// RequestCommitExtruderCCutCode(var id).
        /// </summary>
        public void Deconstruct(out ScopedId Id)
        {
            Id = this.Id;
        }
    }
}
