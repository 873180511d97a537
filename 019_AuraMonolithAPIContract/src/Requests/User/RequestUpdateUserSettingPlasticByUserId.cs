/*
 * MediatR request that sets the plastic id in one user's settings for a company, answered with a
 * plain BaseResponse; all three Guids are fixed at construction.
 */
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.User;

public class RequestUpdateUserSettingPlasticByUserId : IRequest<BaseResponse>
{
    public Guid UserId { get; }
    
    public Guid CompanyId { get; }
    
    public Guid PlasticId { get; }

    public RequestUpdateUserSettingPlasticByUserId(
        Guid userId,
        Guid companyId,
        Guid plasticId)
    {
        UserId = userId;
        CompanyId = companyId;
        PlasticId = plasticId;
    }
}
