/*
 * Record-based MediatR request that sends a ScopedId with a nullable int and receives a
 * BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsUpdatePlastic;

public record RequestUpdatePlasticMaximumFanSpeed(ScopedId Id, int? Value) : IRequest<BaseResponse>;
