/*
 * MediatR request that sets a user's role level within a company, answered with a plain
 * BaseResponse; all three values are fixed at construction and no range is checked.
 */
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.User;

public class RequestUpdateUserRoleLevel : IRequest<BaseResponse>
{
    public Guid UserId { get; }
    
    public Guid CompanyId { get; }
    
    public int RoleLevel { get; }

    public RequestUpdateUserRoleLevel(Guid userId, Guid companyId, int roleLevel)
    {
        UserId = userId;
        CompanyId = companyId;
        RoleLevel = roleLevel;
    }
}
