using Aura.API.Contract.Internal.BaseResponse;
using Aura.Identity.Domain.Repositories;
using Aura.Monolith.API.Contract.Requests.User;
using Aura.Util;
using MediatR;

namespace Aura.Identity.Domain.Handlers.User;

/// <summary>
/// Sets the role level of a local user; only RoleLevel changes.
/// </summary>
public class HandlerUpdateUserRoleLevel(IMonolithUserRepository monolithUserRepository,
    ICancellationService cancellationService) : IRequestHandler<RequestUpdateUserRoleLevel, BaseResponse>
{
    public async Task<BaseResponse> Handle(RequestUpdateUserRoleLevel request, CancellationToken cancellationToken)
    {
        var user = await monolithUserRepository.ReadByIdAsync(request.UserId, cancellationService.CancellationToken, false);
        if (!user.IsOk())
        {
            return new BaseResponse(false, Identity_Errors.CantFindUser);
        }

        user.Payload.RoleLevel = request.RoleLevel;
        var result = await monolithUserRepository.UpdateAsync(user.Payload, cancellationService.CancellationToken);
        return result.IsOk() ? new BaseResponse(true) : new BaseResponse(false, Identity_Errors.CantFindUser);
    }
}
