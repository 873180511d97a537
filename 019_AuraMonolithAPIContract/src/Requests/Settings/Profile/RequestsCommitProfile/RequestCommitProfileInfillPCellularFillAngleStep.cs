using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
using Aura.API.Contract;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsCommitProfile;

/// <summary>
/// Represents a request to commit the cellular infill fill angle step of a profile.
/// </summary>
/// <remarks>
/// The result is returned as a <see cref="BaseResponse"/>.
/// </remarks>
public record RequestCommitProfileInfillPCellularFillAngleStep(ScopedId Id) : IRequest<BaseResponse>;
