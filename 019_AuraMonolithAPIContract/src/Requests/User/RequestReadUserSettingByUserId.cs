/*
 * MediatR request for one user's settings by UserId, answered with a ResponseUserSetting; unlike
 * the setting updates, it carries no CompanyId.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.User;

public class RequestReadUserSettingByUserId : IRequest<BaseResponse<ResponseUserSetting>>
{
    public Guid UserId { get; }
    
    public RequestReadUserSettingByUserId(Guid userId)
    {
        UserId = userId;
    }
}
