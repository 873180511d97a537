/*
 * A MediatR request that carries a ScopedId and a string. Unlike the other update requests, its
 * Value is declared without the nullable marker.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsUpdatePlastic;

public record RequestUpdatePlasticPlasticType(ScopedId Id, string Value) : IRequest<BaseResponse>;
