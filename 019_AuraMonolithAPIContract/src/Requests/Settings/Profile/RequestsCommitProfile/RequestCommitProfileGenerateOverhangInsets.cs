using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
using Aura.API.Contract;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsCommitProfile;

/// <summary>
/// Represents a request to commit the generate overhang insets setting for a specific profile identified by a ScopedId.
/// </summary>
/// <remarks>
/// It is part of the application's settings management, specifically for profile configuration.
/// </remarks>
public record RequestCommitProfileGenerateOverhangInsets(ScopedId Id) : IRequest<BaseResponse>;
