/*
 * A MediatR request that carries a ScopedId and an optional double. It uses positional record
 * syntax, so both are init-only properties.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsUpdatePlastic;

public record RequestUpdatePlasticRetractionLengthOnTravel(ScopedId Id, double? Value)
    : IRequest<BaseResponse>;
