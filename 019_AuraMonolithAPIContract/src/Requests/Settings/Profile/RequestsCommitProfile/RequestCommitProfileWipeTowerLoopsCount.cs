/*
 * Declares a MediatR request that sends only a ScopedId and is typed to return a plain
 * BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
using System.Text.Json.Serialization;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsCommitProfile;

public record RequestCommitProfileWipeTowerLoopsCount
(
    ScopedId Id
) : IRequest<BaseResponse>;
