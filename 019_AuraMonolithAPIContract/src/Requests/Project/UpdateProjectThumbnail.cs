/*
 * Positional record used as a MediatR request, pairing a route-bound ProjectId with a Thumbnail256
 * string; the handler answers with a plain BaseResponse.
 */
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
using Microsoft.AspNetCore.Mvc;

namespace Aura.Monolith.API.Contract.Requests.Project;

public record UpdateProjectThumbnail(
    [FromRoute] Guid ProjectId,
    string Thumbnail256
) : IRequest<BaseResponse>;
