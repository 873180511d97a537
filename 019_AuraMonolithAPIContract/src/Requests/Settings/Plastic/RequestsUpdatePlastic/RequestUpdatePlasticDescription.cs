/*
 * MediatR request pairing a scoped id with a string value; its handler returns a BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsUpdatePlastic;

public record RequestUpdatePlasticDescription(ScopedId Id, string Value) : IRequest<BaseResponse>;
