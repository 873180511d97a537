/*
 * MediatR request that sets the guide value in one user's settings for a company, answered with a
 * plain BaseResponse; IsGuide is an int, not a bool, and no range is checked.
 */
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.User;

public class RequestUpdateUserSettingGuideByUserId : IRequest<BaseResponse>
{
    public Guid UserId { get; }
    
    public Guid CompanyId { get; }
    
    public int IsGuide { get; }

    public RequestUpdateUserSettingGuideByUserId(
        Guid userId,
        Guid companyId,
        int isGuide)
    {
        UserId = userId;
        CompanyId = companyId;
        IsGuide = isGuide;
    }
}
