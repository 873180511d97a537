/*
 * MediatR request that sets the operate mode in one user's settings for a company, answered with a
 * plain BaseResponse; OperateMode is a bare int with no range check here.
 */
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.User;

public class RequestUpdateUserSettingOperateModeByUserId : IRequest<BaseResponse>
{
    public Guid UserId { get; }
    
    public Guid CompanyId { get; }
    
    public int OperateMode { get; }

    public RequestUpdateUserSettingOperateModeByUserId(
        Guid userId,
        Guid companyId,
        int operateMode)
    {
        UserId = userId;
        CompanyId = companyId;
        OperateMode = operateMode;
    }
}
