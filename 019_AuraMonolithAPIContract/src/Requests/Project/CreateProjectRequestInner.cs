/*
 * MediatR request record that wraps a CreateProjectRequest with user and company ids and answers
 * with an OpenProjectResponse.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses.Project;
using MediatR;
using System;


namespace Aura.Monolith.API.Contract.Requests.Project
{
    public record CreateProjectRequestInner(CreateProjectRequest Outer, Guid UserId, Guid CompanyId) : IRequest<BaseResponse<OpenProjectResponse>>;
}
