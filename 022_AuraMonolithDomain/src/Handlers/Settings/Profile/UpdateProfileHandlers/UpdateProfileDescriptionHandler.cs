/*
 * Changes a profile's description, passing the request's Id and Value to
 * ProfileService.UpdateDescriptionAsync. The result is a BaseResponse: success after the awaited
 * call, or failure with the exception message.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Profile.UpdateProfileHandlers
{
    public class UpdateProfileDescriptionHandler : IRequestHandler<RequestUpdateProfileDescription, BaseResponse>
    {
        protected virtual ProfileService _profileService { get; }

        /// <summary>
        /// Sets nothing; a derived type must override the virtual _profileService property.
        /// </summary>
        protected UpdateProfileDescriptionHandler()
        {
        }

        public UpdateProfileDescriptionHandler(ProfileService profileService)
        {
            _profileService = profileService;
        }

        public async Task<BaseResponse> Handle(RequestUpdateProfileDescription request,
            CancellationToken cancellationToken)
        {
            try
            {
                // The text is forwarded as received; this handler checks neither null nor length.
                await _profileService.UpdateDescriptionAsync(request.Id, request.Value);

                return new BaseResponse(true);
            }
            catch (Exception e)
            {
                // Any exception is reported in the response rather than rethrown.
                return new BaseResponse(false, e.Message);
            }
        }

        public static class PrivateNames
        {
            public static string _profileService { get { return nameof(_profileService); } }
        }
    }
}
