/*
 * Record sent through MediatR with a scoped id and a nullable int, expecting a BaseResponse back.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsUpdatePlastic;

public record RequestUpdatePlasticLayerTimeForMaxCooling(ScopedId Id, int? Value) : IRequest<BaseResponse>;
