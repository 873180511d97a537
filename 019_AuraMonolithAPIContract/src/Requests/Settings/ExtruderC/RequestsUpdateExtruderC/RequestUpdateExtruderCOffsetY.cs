/*
 * Has the same shape as the X offset update: a MediatR request that returns a BaseResponse and
 * holds a ScopedId and a nullable double.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.ExtruderC.RequestsUpdateExtruderC
{
    public record RequestUpdateExtruderCOffsetY : IRequest<BaseResponse>
    {
        public RequestUpdateExtruderCOffsetY(ScopedId Id, double? Value)
        {
            this.Id = Id;
            this.Value = Value;
        }
        public ScopedId Id { get; init; }
        /// <summary>
        /// Null stays null and is not turned into zero.
        /// </summary>
        public double? Value { get; init; }

        /// <summary>
        /// In a positional pattern, request is RequestUpdateExtruderCOffsetY(var id, null) matches
        /// only when Value is null.
        /// </summary>
        public void Deconstruct(out ScopedId Id, out double? Value)
        {
            Id = this.Id;
            Value = this.Value;
        }
    }
}
