/*
 * A MediatR request that sends a ScopedId with an optional double. As a record, it compares equal
 * to another with the same Id and Value.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsUpdatePlastic;

public record RequestUpdatePlasticExtraLengthPOnToolChange(ScopedId Id, double? Value)
    : IRequest<BaseResponse>;
