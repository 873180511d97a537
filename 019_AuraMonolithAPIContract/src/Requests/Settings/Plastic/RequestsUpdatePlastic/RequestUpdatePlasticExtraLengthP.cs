/*
 * MediatR request with a scoped id and a nullable double, dispatched for a BaseResponse reply.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsUpdatePlastic;

public record RequestUpdatePlasticExtraLengthP(ScopedId Id, double? Value) : IRequest<BaseResponse>;
