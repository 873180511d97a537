using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
using Aura.API.Contract;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsCommitProfile;

/// <summary>
/// Represents a request to commit the inset XP count of a profile.
/// </summary>
/// <remarks>
/// The profile is identified by its ScopedId.
/// </remarks>
public record RequestCommitProfileInsetXPCount(ScopedId Id) : IRequest<BaseResponse>;
