/*
 * Provides a positional record request for MediatR that passes one ScopedId and expects a
 * BaseResponse result.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
using System.Text.Json.Serialization;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsCommitProfile;

public record RequestCommitProfileInset0Speed
(
    ScopedId Id
) : IRequest<BaseResponse>;
