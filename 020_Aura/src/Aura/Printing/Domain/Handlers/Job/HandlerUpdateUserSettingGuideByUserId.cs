/*
 * Sets a user's guide flag in the stored user settings, creating a settings record when the user
 * has none yet. The existing record is read by user id, changed in place and written back; the
 * result carries only success or failure.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.User;
using Aura.Printing.Domain.Entities;
using Aura.Printing.Domain.Mappers;
using Aura.Printing.Domain.Repositories;
using Aura.Util;
using MediatR;

namespace Aura.Printing.Domain.Handlers.Job;

public class HandlerUpdateUserSettingGuideByUserId(IUserSettingRepository usersettingRepository, ICancellationService cancellationService ) : IRequestHandler<RequestUpdateUserSettingGuideByUserId, BaseResponse>
{
    private readonly IUserSettingRepository _usersettingRepository= usersettingRepository;
    private readonly ICancellationService _cancellationService = cancellationService;
    /// <summary>
    /// Never assigned, so it holds 0, the int default, and that becomes the operate mode of a newly
    /// created record.
    /// </summary>
    private  static readonly int defaultOperateMode;


    public async Task<BaseResponse> Handle(RequestUpdateUserSettingGuideByUserId request, CancellationToken cancellationToken)
    {
        var res = await _usersettingRepository.ReadByUserIdAsync(request.UserId);
        // A failed read stops the handler before any write, so a new record is never created on a
        // read error.
        if (res.Status != DbRequestStatus.OK)
        {
            return new BaseResponse(false);
        }
        if (res.Payload == null)
        {
            // The user has no settings yet, so a record is built from the request ids and the new
            // guide value; the machine id is left null.
            var data = new UserSettingData(request.UserId, request.CompanyId, defaultOperateMode, request.IsGuide, null);
            var createRes = await _usersettingRepository.CreateAsync(data);
            if (!createRes.IsOk())
            {
                return new BaseResponse(false);
            }
        }
        else
        {
            // Only IsGuide is changed; every other stored setting is written back unchanged.
            res.Payload.IsGuide = request.IsGuide;
            var updateRes = await _usersettingRepository.UpdateAsync(res.Payload);
            if (!updateRes.IsOk())
            {
                return new BaseResponse(false);
            }
        }

        // Success is reported only after the create or update returned OK.
        return new BaseResponse(true);
    }
}
