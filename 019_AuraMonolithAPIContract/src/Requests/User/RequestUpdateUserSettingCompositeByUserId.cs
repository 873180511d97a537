/*
 * MediatR request that sets the composite id in one user's settings for a company, answered with a
 * plain BaseResponse; all three Guids are fixed at construction.
 */
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.User;

public class RequestUpdateUserSettingCompositeByUserId : IRequest<BaseResponse>
{
    public Guid UserId { get; }
    
    public Guid CompanyId { get; }
    
    public Guid CompositeId { get; }

    public RequestUpdateUserSettingCompositeByUserId(
        Guid userId,
        Guid companyId,
        Guid compositeId)
    {
        UserId = userId;
        CompanyId = companyId;
        CompositeId = compositeId;
    }
}
