using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
using Aura.API.Contract;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsCommitProfile;

/// <summary>
/// Represents a request to commit the support air gap bottom setting for a profile.
/// </summary>
/// <remarks>
/// The result is returned as a <see cref="BaseResponse"/>.
/// </remarks>
public record RequestCommitProfileSupportAirGapBottom(ScopedId Id) : IRequest<BaseResponse>;
