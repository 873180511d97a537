/*
 * Positional record used as a MediatR request: ProjectId is marked for route binding and
 * SettingsSet for body binding, while CompanyId and UserId are unmarked. The handler answers with
 * a plain BaseResponse.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.DTO.Project;
using MediatR;
using Microsoft.AspNetCore.Mvc;

namespace Aura.Monolith.API.Contract.Requests.Project;

public record UpdateProjectSettingsSetRequest(
    [FromRoute] Guid ProjectId,
    Guid CompanyId,
    Guid UserId,
    [FromBody] SettingsSetDTO SettingsSet
) : IRequest<BaseResponse>;
