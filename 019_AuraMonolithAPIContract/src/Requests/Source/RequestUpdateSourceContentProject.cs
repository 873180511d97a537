/*
 * MediatR request carrying a project file for the source with the given Id, answered with a
 * ResponseSource; unlike at creation, the project file is required here.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;
using Microsoft.AspNetCore.Http;

namespace Aura.Monolith.API.Contract.Requests.Source;

public class RequestUpdateSourceContentProject : IRequest<BaseResponse<ResponseSource>>
{
    public Guid Id { get; }
    
    public IFormFile ContentProject { get; }

    public RequestUpdateSourceContentProject(Guid id, IFormFile contentProject)
    {
        Id = id;
        ContentProject = contentProject;
    }
}
