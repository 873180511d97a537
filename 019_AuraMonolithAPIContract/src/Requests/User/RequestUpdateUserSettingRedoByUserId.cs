/*
 * MediatR request that sets the redo fast key in one user's settings for a company, answered with
 * a plain BaseResponse; the key string is passed on without any check here.
 */
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.User;

public class RequestUpdateUserSettingRedoByUserId : IRequest<BaseResponse>
{
    public Guid UserId { get; }
    
    public Guid CompanyId { get; }
    
    public string RedoFastKey { get; }

    public RequestUpdateUserSettingRedoByUserId(
        Guid userId,
        Guid companyId,
        string redoFastKey)
    {
        UserId = userId;
        CompanyId = companyId;
        RedoFastKey = redoFastKey;
    }
}
