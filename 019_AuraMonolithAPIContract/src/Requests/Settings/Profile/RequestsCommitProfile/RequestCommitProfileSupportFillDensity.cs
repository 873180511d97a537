/*
 * Defines a MediatR request record with a single ScopedId property, answered with a BaseResponse
 * carrying no data.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
using System.Text.Json.Serialization;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsCommitProfile;

public record RequestCommitProfileSupportFillDensity
(
    ScopedId Id
) : IRequest<BaseResponse>;
