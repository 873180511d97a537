/*
 * Changes one profile setting by forwarding the request's Id and Value to
 * ProfileService.UpdateEnableArcFittingAsync. It reports a BaseResponse: success once the awaited
 * call completes, or failure with the exception message.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Profile.UpdateProfileHandlers
{
    public class UpdateProfileEnableArcFittingHandler : IRequestHandler<RequestUpdateProfileEnableArcFitting, BaseResponse>
    {
        protected virtual ProfileService _profileService { get; }

        /// <summary>
        /// Assigns nothing; only a derived type that overrides the virtual _profileService can use
        /// this constructor.
        /// </summary>
        protected UpdateProfileEnableArcFittingHandler()
        {
        }

        public UpdateProfileEnableArcFittingHandler(ProfileService profileService)
        {
            _profileService = profileService;
        }

        public async Task<BaseResponse> Handle(RequestUpdateProfileEnableArcFitting request,
            CancellationToken cancellationToken)
        {
            try
            {
                // Id and Value are passed unchanged, with no check in this handler.
                await _profileService.UpdateEnableArcFittingAsync(request.Id, request.Value);

                return new BaseResponse(true);
            }
            catch (Exception e)
            {
                // Any thrown exception becomes BaseResponse(false, message) rather than
                // propagating.
                return new BaseResponse(false, e.Message);
            }
        }

        public static class PrivateNames
        {
            public static string _profileService { get { return nameof(_profileService); } }
        }
    }
}
