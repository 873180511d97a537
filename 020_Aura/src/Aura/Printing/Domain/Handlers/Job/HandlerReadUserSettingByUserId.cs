/*
 * Reads a user's settings by user id and copies each field of the stored entity into a
 * ResponseUserSetting. A missing setting and a failed read both return a successful response whose
 * payload is null. Callers must therefore check the payload, not the success flag.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.User;
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Repositories;
using MediatR;

namespace Aura.Printing.Domain.Handlers.Job
{
    public class HandlerReadUserSettingByUserId
        : IRequestHandler<RequestReadUserSettingByUserId, BaseResponse<ResponseUserSetting>>
    {
        private readonly IUserSettingRepository _usersettingRepository;
        private readonly Util.ICancellationService _cancellationService;

        public HandlerReadUserSettingByUserId(
            IUserSettingRepository usersettingRepository,
            Util.ICancellationService cancellationService)
        {
            _usersettingRepository = usersettingRepository;
            _cancellationService = cancellationService;
        }

        public async Task<BaseResponse<ResponseUserSetting>> Handle(
            RequestReadUserSettingByUserId request,
            CancellationToken cancellationToken)
        {
            // No cancellation token is passed to this read.
            var res = await _usersettingRepository.ReadByUserIdAsync(
                request.UserId);

            if (res.IsOk() && res.Payload != null)
            {
                // The arguments are positional, so their order must match ResponseUserSetting's
                // constructor parameters.
                var toret = new ResponseUserSetting(
                    res.Payload.Id,
                    res.Payload.UserId,
                    res.Payload.CompanyId,
                    res.Payload.IsGuide,
                    res.Payload.OperateMode,
                    res.Payload.DefaultLanguage,
                    res.Payload.UndoFastKey,
                    res.Payload.RedoFastKey,
                    res.Payload.MachineId,
                    res.Payload.PlasticId,
                    res.Payload.CompositeId);

                return new BaseResponse<ResponseUserSetting>(
                    true,
                    toret);
            }

            // Reached when the read is not OK or no setting exists for the user.
            return new BaseResponse<ResponseUserSetting>(
                true,
                null!);
        }
    }
}
