using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
using Aura.API.Contract;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsCommitProfile;

/// <summary>
/// Represents a request to commit infill ratio to macro for a specific profile identified by the provided ScopedId.
/// </summary>
/// <remarks>
/// The result is returned as a <see cref="BaseResponse"/>.
/// </remarks>
public record RequestCommitProfileInfillRatioToMacro(ScopedId Id) : IRequest<BaseResponse>
{
}
