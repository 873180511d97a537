/*
 * MediatR request carrying a ScopedId and a nullable double value; its handler returns a
 * BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsUpdatePlastic;

public record RequestUpdatePlasticFilamentDiameter(ScopedId Id, double? Value) : IRequest<BaseResponse>;
