/*
 * Declares an immutable MediatR request carrying a single ScopedId and typed to receive a
 * BaseResponse from its handler.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
using System.Text.Json.Serialization;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsCommitProfile;

public record RequestCommitProfileInfillFTetragridSideAngle
(
    ScopedId Id
) : IRequest<BaseResponse>;
