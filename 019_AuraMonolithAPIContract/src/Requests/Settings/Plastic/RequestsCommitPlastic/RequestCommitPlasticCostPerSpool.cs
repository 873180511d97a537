using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsCommitPlastic;

/// <summary>
/// MediatR request committing the CostPerSpool setting of the Plastic identified by Id.
/// </summary>
public record RequestCommitPlasticCostPerSpool(ScopedId Id) : IRequest<BaseResponse>;
