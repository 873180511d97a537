using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
using Aura.API.Contract;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsCommitProfile;

/// <summary>
/// Represents a request to commit the self-support distance coefficient for a specific profile.
/// </summary>
/// <param name="Id">The identifier for the profile to be updated.</param>
public record RequestCommitProfileSelfSupportDistanceCoeff(ScopedId Id) : IRequest<BaseResponse>
{
}
