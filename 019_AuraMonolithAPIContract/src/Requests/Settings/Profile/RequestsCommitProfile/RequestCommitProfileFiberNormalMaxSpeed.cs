/*
 * Defines a MediatR request whose only payload is a ScopedId, answered by a handler with a
 * BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
using System.Text.Json.Serialization;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsCommitProfile;

public record RequestCommitProfileFiberNormalMaxSpeed
(
    ScopedId Id
) : IRequest<BaseResponse>;
