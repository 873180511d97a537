/*
 * A MediatR request, answered with a BaseResponse, that holds a ScopedId and an optional double
 * Value set through the constructor.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.ExtruderC.RequestsUpdateExtruderC
{
    public record RequestUpdateExtruderCOffsetX : IRequest<BaseResponse>
    {
        public RequestUpdateExtruderCOffsetX(ScopedId Id, double? Value)
        {
            this.Id = Id;
            this.Value = Value;
        }

        public ScopedId Id { get; init; }
        /// <summary>
        /// The property is init-only, so request with { Value = 1.5 } yields a new record and
        /// leaves the original unchanged.
        /// </summary>
        public double? Value { get; init; }

        /// <summary>
        /// Enables deconstruction with var (id, value) = request.
        /// </summary>
        public void Deconstruct(out ScopedId Id, out double? Value)
        {
            Id = this.Id;
            Value = this.Value;
        }
    }
}
