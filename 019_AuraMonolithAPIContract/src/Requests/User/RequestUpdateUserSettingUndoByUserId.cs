/*
 * MediatR request that sets the undo fast key in one user's settings for a company, answered with
 * a plain BaseResponse; it mirrors the redo request field for field.
 */
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.User;

public class RequestUpdateUserSettingUndoByUserId : IRequest<BaseResponse>
{
    public Guid UserId { get; }
    
    public Guid CompanyId { get; }
    
    public string UndoFastKey { get; }

    public RequestUpdateUserSettingUndoByUserId(
        Guid userId,
        Guid companyId,
        string undoFastKey)
    {
        UserId = userId;
        CompanyId = companyId;
        UndoFastKey = undoFastKey;
    }
}
