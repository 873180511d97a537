/*
 * Sets the composite id in a user's stored settings by read-modify-write. It loads the setting by
 * user id, changes CompositeId on the loaded entity and saves it back through UpdateAsync.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.User;
using Aura.Printing.Domain.Repositories;
using MediatR;

namespace Aura.Printing.Domain.Handlers.Job
{
    public class HandlerUpdateUserSettingCompositeByUserId
        : IRequestHandler<RequestUpdateUserSettingCompositeByUserId, BaseResponse>
    {
        private readonly IUserSettingRepository _usersettingRepository;
        private readonly Util.ICancellationService _cancellationService;

        public HandlerUpdateUserSettingCompositeByUserId(
            IUserSettingRepository usersettingRepository,
            Util.ICancellationService cancellationService)
        {
            _usersettingRepository = usersettingRepository;
            _cancellationService = cancellationService;
        }

        public async Task<BaseResponse> Handle(
            RequestUpdateUserSettingCompositeByUserId request,
            CancellationToken cancellationToken)
        {
            var res = await _usersettingRepository.ReadByUserIdAsync(
                request.UserId);

            // No setting is created when none exists; a failed read or a missing setting returns
            // false.
            if(res.IsOk() && res.Payload != null)
            {
                res.Payload.CompositeId = request.CompositeId;

                var updateRes = await _usersettingRepository.UpdateAsync(
                    res.Payload);

                // The success flag reflects only whether the update succeeded.
                return new BaseResponse(updateRes.IsOk());
            }

            return new BaseResponse(false);
        }
    }
}
