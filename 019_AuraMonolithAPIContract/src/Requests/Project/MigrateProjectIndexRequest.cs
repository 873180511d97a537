/*
 * MediatR request scoped to a user and company whose handler returns a ResponseProjects payload.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses.Project;
using MediatR;
using System;


namespace Aura.Monolith.API.Contract.Requests.Project
{
    public record MigrateProjectIndexRequest(Guid UserId, Guid CompanyId) : IRequest<BaseResponse<ResponseProjects>>;
}
