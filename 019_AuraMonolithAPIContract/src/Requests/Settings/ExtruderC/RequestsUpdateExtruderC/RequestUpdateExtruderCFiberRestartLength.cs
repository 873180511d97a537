/*
 * Pairs a ScopedId with a nullable double in a MediatR request whose handler returns a
 * BaseResponse. It has the same shape as the string and bool update requests and differs only in
 * the type of Value.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.ExtruderC.RequestsUpdateExtruderC
{
    public record RequestUpdateExtruderCFiberRestartLength : IRequest<BaseResponse>
    {
        public RequestUpdateExtruderCFiberRestartLength(ScopedId Id, double? Value)
        {
            this.Id = Id;
            this.Value = Value;
        }
        public ScopedId Id { get; init; }
        /// <summary>
        /// A null here is kept as null, and reading .Value on it would throw
        /// InvalidOperationException.
        /// </summary>
        public double? Value { get; init; }

        public void Deconstruct(out ScopedId Id, out double? Value)
        {
            Id = this.Id;
            Value = this.Value;
        }
    }

}
