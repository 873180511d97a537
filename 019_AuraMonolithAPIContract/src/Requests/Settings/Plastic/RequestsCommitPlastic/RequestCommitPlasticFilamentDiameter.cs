using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsCommitPlastic;

/// <summary>
/// MediatR request committing the FilamentDiameter setting of the Plastic identified by Id.
/// </summary>
public record RequestCommitPlasticFilamentDiameter(ScopedId Id) : IRequest<BaseResponse>;
