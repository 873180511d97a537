using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.User;
using Aura.Printing.Domain.Entities;
using Aura.Printing.Domain.Mappers;
using Aura.Printing.Domain.Repositories;
using Aura.Util;
using MediatR;

namespace Aura.Printing.Domain.Handlers.Job;

public class HandlerUpdateUserSettingMachineByUserId(IUserSettingRepository usersettingRepository, ICancellationService cancellationService ) : IRequestHandler<RequestUpdateUserSettingMachineByUserId, BaseResponse>
{
    private readonly IUserSettingRepository _usersettingRepository= usersettingRepository;
    private readonly ICancellationService _cancellationService = cancellationService;
    private  static readonly int defaultOperateMode;
    private static readonly int defaultGuide;

    public async Task<BaseResponse> Handle(RequestUpdateUserSettingMachineByUserId request, CancellationToken cancellationToken)
    {
        var res = await _usersettingRepository.ReadByUserIdAsync(request.UserId);
        if (!res.IsOk() || res.Payload == null)
        {
            var data = new UserSettingData(request.UserId, request.CompanyId, defaultOperateMode, defaultGuide, request.MachineId);
            await _usersettingRepository.CreateAsync(data);
        }
        else
        {
            res.Payload.MachineId = request.MachineId;
            await _usersettingRepository.UpdateAsync(res.Payload);
        }
        return new BaseResponse(true);
    }
}
