/*
 * A MediatR request that yields a BaseResponse and carries a ScopedId plus a three-state flag:
 * true, false or null.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.ExtruderC.RequestsUpdateExtruderC
{
    public record RequestUpdateExtruderCHasFan : IRequest<BaseResponse>
    {
        public RequestUpdateExtruderCHasFan(ScopedId Id,bool? Value)
        {
            this.Id = Id;
            this.Value = Value;
        }
        public ScopedId Id { get; init; }
        /// <summary>
        /// Two requests with the same Id and the same Value are equal as records, for example both
        /// with Value null.
        /// </summary>
        public bool? Value { get; init; }

        /// <summary>
        /// The outputs follow the constructor's order: Id first, then Value.
        /// </summary>
        public void Deconstruct(out ScopedId Id, out bool? Value)
        {
            Id = this.Id;
            Value = this.Value;
        }
    }

}
