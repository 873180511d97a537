/*
 * MediatR request made of a scoped id and a nullable double, whose handler yields a BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsUpdatePlastic;

public record RequestUpdatePlasticRetractionLengthOnToolChange(ScopedId Id, double? Value) : IRequest<BaseResponse>;
