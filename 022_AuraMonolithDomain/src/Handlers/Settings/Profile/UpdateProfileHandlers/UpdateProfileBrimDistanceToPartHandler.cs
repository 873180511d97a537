/*
 * Changes one profile setting, forwarding Id and Value from the request to
 * ProfileService.UpdateBrimDistanceToPartAsync. Success is returned after the awaited call, and
 * any exception is turned into a failed BaseResponse with its message.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Profile.UpdateProfileHandlers
{
    public class UpdateProfileBrimDistanceToPartHandler : IRequestHandler<RequestUpdateProfileBrimDistanceToPart, BaseResponse>
    {
        protected virtual ProfileService _profileService { get; }

        /// <summary>
        /// Leaves _profileService unassigned; a derived type must override the virtual property.
        /// </summary>
        protected UpdateProfileBrimDistanceToPartHandler()
        {
        }

        public UpdateProfileBrimDistanceToPartHandler(ProfileService profileService)
        {
            _profileService = profileService;
        }

        public async Task<BaseResponse> Handle(RequestUpdateProfileBrimDistanceToPart request,
            CancellationToken cancellationToken)
        {
            try
            {
                // The value reaches the service exactly as received, with no range check here.
                await _profileService.UpdateBrimDistanceToPartAsync(request.Id, request.Value);

                return new BaseResponse(true);
            }
            catch (Exception e)
            {
                // Catching here means callers read failure from the response, never from a thrown
                // exception.
                return new BaseResponse(false, e.Message);
            }
        }

        public static class PrivateNames
        {
            public static string _profileService { get { return nameof(_profileService); } }
        }
    }
}
