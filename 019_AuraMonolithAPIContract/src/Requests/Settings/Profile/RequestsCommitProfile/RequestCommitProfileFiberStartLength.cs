using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
using Aura.API.Contract;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsCommitProfile;

/// <summary>
/// Represents a request to commit the fiber start length for a profile identified by a ScopedId.
/// </summary>
/// <remarks>
/// The result is returned as a <see cref="BaseResponse"/>.
/// </remarks>
public record RequestCommitProfileFiberStartLength(ScopedId Id) : IRequest<BaseResponse>;
