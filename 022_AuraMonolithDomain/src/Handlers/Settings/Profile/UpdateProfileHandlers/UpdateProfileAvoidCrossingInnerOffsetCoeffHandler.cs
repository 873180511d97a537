/*
 * Changes one profile setting by passing the request's Id and Value unchanged to
 * ProfileService.UpdateAvoidCrossingInnerOffsetCoeffAsync. It answers with a BaseResponse: success
 * after the awaited call, failure with the exception message.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Profile.UpdateProfileHandlers
{
    public class UpdateProfileAvoidCrossingInnerOffsetCoeffHandler : IRequestHandler<RequestUpdateProfileAvoidCrossingInnerOffsetCoeff, BaseResponse>
    {
        protected virtual ProfileService _profileService { get; }

        /// <summary>
        /// Assigns nothing; only a derived type overriding the virtual _profileService property can
        /// use it.
        /// </summary>
        protected UpdateProfileAvoidCrossingInnerOffsetCoeffHandler()
        {
        }

        public UpdateProfileAvoidCrossingInnerOffsetCoeffHandler(ProfileService profileService)
        {
            _profileService = profileService;
        }

        public async Task<BaseResponse> Handle(RequestUpdateProfileAvoidCrossingInnerOffsetCoeff request,
            CancellationToken cancellationToken)
        {
            try
            {
                // Neither Id nor Value is checked here before being passed on.
                await _profileService.UpdateAvoidCrossingInnerOffsetCoeffAsync(request.Id, request.Value);

                return new BaseResponse(true);
            }
            catch (Exception e)
            {
                // A throw becomes BaseResponse(false, message) instead of propagating.
                return new BaseResponse(false, e.Message);
            }
        }

        public static class PrivateNames
        {
            public static string _profileService { get { return nameof(_profileService); } }
        }
    }
}
