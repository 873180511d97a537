namespace Aura.Monolith.Domain.Handlers.Project;

using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Project;
using Aura.Monolith.Domain.Services;
using Aura.Util;
using MediatR;

/// <summary>
/// Removes a user's project cache through ProjectService.
/// </summary>
public class RemoveProjectCacheHandler : IRequestHandler<RemoveProjectCacheRequestInner, BaseResponse>
{
    private readonly IProjectService _projectService;

    public RemoveProjectCacheHandler(IProjectService projectService)
    {
        _projectService = projectService;
    }

    public async Task<BaseResponse> Handle(RemoveProjectCacheRequestInner request, CancellationToken cancellationToken)
    {
        var result = await _projectService.RemoveProjectCacheAsync(request.CompanyId, request.UserId);
        return new BaseResponse(result.IsOk());
    }
}
