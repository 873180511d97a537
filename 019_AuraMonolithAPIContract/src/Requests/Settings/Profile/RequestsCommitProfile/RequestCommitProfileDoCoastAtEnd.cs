/*
 * Defines an immutable MediatR request that carries only a ScopedId and expects a plain
 * BaseResponse back.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
using System.Text.Json.Serialization;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsCommitProfile;

public record RequestCommitProfileDoCoastAtEnd
(
    ScopedId Id
) : IRequest<BaseResponse>;
