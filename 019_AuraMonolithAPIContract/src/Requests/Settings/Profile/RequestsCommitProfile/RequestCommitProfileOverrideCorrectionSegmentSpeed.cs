using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
using Aura.API.Contract;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsCommitProfile;

/// <summary>
/// Represents a request to commit the override of the correction segment speed for a specific profile.
/// </summary>
/// <remarks>
/// The profile is identified by the <see cref="ScopedId"/>.
/// </remarks>
public record RequestCommitProfileOverrideCorrectionSegmentSpeed(ScopedId Id) : IRequest<BaseResponse>
{
}
