/*
 * Resets one profile's setup by passing the request's Id to ProfileService.ResetHardSetupAsync.
 * The result comes back as a BaseResponse: success once the awaited call completes, or failure
 * carrying the exception message.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Profile;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Profile
{
    public class ResetChangesSetupProfileHandler : IRequestHandler<RequestResetChangesProfileSetup, BaseResponse>
    {
        protected virtual ProfileService _profileService { get; }

        /// <summary>
        /// Assigns nothing, so a derived type that uses this constructor must supply
        /// _profileService by overriding the virtual property.
        /// </summary>
        protected ResetChangesSetupProfileHandler() { }

        public ResetChangesSetupProfileHandler(ProfileService profileService)
        {
            _profileService = profileService;
        }

        public async Task<BaseResponse> Handle(RequestResetChangesProfileSetup request, CancellationToken cancellationToken)
        {
            try
            {
                await _profileService.ResetHardSetupAsync(request.Id);

                return new BaseResponse(true);
            }
            catch (Exception e)
            {
                // Every exception from the service ends here as a failed response, so the caller
                // never sees this handler throw.
                return new BaseResponse(false, e.Message);
            }
        }

        public static class PrivateNames
        {
            /// <summary>
            /// Returns the literal name "_profileService", matching the protected property.
            /// </summary>
            public static string _profileService { get { return nameof(_profileService); } }
        }
    }
}
