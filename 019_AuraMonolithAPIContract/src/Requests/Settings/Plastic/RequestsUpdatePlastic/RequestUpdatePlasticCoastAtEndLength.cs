/*
 * MediatR request pairing a ScopedId with a nullable double value; sending it yields a
 * BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsUpdatePlastic;

public record RequestUpdatePlasticCoastAtEndLength(ScopedId Id, double? Value) : IRequest<BaseResponse>;
