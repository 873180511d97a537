/*
 * Stores a user's undo shortcut key in their settings. The record is read by user id, edited in
 * place and written back, and the response reports only whether the read and the update succeeded.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.User;
using Aura.Printing.Domain.Repositories;
using Aura.Util;
using MediatR;

namespace Aura.Printing.Domain.Handlers.Job;

public class HandlerUpdateUserSettingUndoByUserId(IUserSettingRepository usersettingRepository, ICancellationService cancellationService ) : IRequestHandler<RequestUpdateUserSettingUndoByUserId, BaseResponse>
{
    private readonly IUserSettingRepository _usersettingRepository= usersettingRepository;
    private readonly ICancellationService _cancellationService = cancellationService;


    public async Task<BaseResponse> Handle(RequestUpdateUserSettingUndoByUserId request, CancellationToken cancellationToken)
    {
        var res = await _usersettingRepository.ReadByUserIdAsync(request.UserId);
        // A user without a settings record gets false, the same as a failed read, and no record is
        // created.
        if (res.IsOk() && res.Payload != null)
        {
            // Only UndoFastKey changes; all other stored settings stay as read.
            res.Payload.UndoFastKey = request.UndoFastKey;
            var updateRes = await _usersettingRepository.UpdateAsync(res.Payload);
            // The response is true exactly when the update returned OK.
            return new BaseResponse(updateRes.IsOk());
        }
        else
        {
            return new BaseResponse(false);
        }
    }
}
