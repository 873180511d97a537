/*
 * A MediatR request, answered with a BaseResponse, that pairs a ScopedId with a nullable string
 * Value. Both are set once, by the constructor or an object initializer.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.ExtruderC.RequestsUpdateExtruderC
{
    public record RequestUpdateExtruderCCutCode : IRequest<BaseResponse>
    {
        public RequestUpdateExtruderCCutCode(ScopedId Id, string? Value)
        {
            this.Id = Id;
            this.Value = Value;
        }
        public ScopedId Id { get; init; }
        /// <summary>
        /// Null is accepted here, and the constructor passes it through unchanged.
        /// </summary>
        public string? Value { get; init; }

        /// <summary>
        /// Allows var (id, value) = request, with the outputs in constructor order.
        /// </summary>
        public void Deconstruct(out ScopedId Id, out string? Value)
        {
            Id = this.Id;
            Value = this.Value;
        }
    }
}
