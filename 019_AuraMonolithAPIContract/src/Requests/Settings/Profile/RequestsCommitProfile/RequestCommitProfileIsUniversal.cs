using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsCommitProfile;

/// <summary>
/// MediatR request committing the IsUniversal setting of the Profile identified by Id.
/// </summary>
public record RequestCommitProfileIsUniversal(ScopedId Id) : IRequest<BaseResponse>;
