/*
 * Changes the plastic selected in a user's stored settings. The record is read by user id, edited
 * in place and written back, and the response reports only whether the read and the update
 * succeeded.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.User;
using Aura.Printing.Domain.Repositories;
using Aura.Util;
using MediatR;

namespace Aura.Printing.Domain.Handlers.Job;

public class HandlerUpdateUserSettingPlasticByUserId(IUserSettingRepository usersettingRepository, ICancellationService cancellationService ) : IRequestHandler<RequestUpdateUserSettingPlasticByUserId, BaseResponse>
{
    private readonly IUserSettingRepository _usersettingRepository= usersettingRepository;
    private readonly ICancellationService _cancellationService = cancellationService;


    public async Task<BaseResponse> Handle(RequestUpdateUserSettingPlasticByUserId request, CancellationToken cancellationToken)
    {
        var res = await _usersettingRepository.ReadByUserIdAsync(request.UserId);
        // Nothing is created when the user has no settings record; that case and a failed read
        // both return false.
        if (res.IsOk() && res.Payload != null)
        {
            // Only PlasticId changes; every other field is saved as read.
            res.Payload.PlasticId = request.PlasticId;
            var updateRes = await _usersettingRepository.UpdateAsync(res.Payload);
            // The update's result is passed straight into the response.
            return new BaseResponse(updateRes.IsOk());
        }
        else
        {
            return new BaseResponse(false);
        }
    }
}
