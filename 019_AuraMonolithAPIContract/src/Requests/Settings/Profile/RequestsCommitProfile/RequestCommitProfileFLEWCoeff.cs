/*
 * Declares a positional record sent through MediatR with a single ScopedId, whose handler returns
 * a BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
using System.Text.Json.Serialization;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsCommitProfile;

public record RequestCommitProfileFLEWCoeff
(
    ScopedId Id
) : IRequest<BaseResponse>;
