/*
 * Provides a MediatR request record holding just one ScopedId; record equality makes requests with
 * equal Ids compare equal.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
using System.Text.Json.Serialization;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsCommitProfile;

public record RequestCommitProfileFiberDoZHopAfterCut
(
    ScopedId Id
) : IRequest<BaseResponse>;
