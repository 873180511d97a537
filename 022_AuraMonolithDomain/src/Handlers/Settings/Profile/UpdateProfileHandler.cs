/*
 * Applies a full profile update. The request's profile goes through ProfileMapper, and the mapped
 * result is handed to ProfileService.UpdateAsync. Success is reported only after the awaited
 * update finishes. Any exception becomes a failed BaseResponse that carries its message.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Profile;
using Aura.Monolith.Domain.Mappers;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Aura.Monolith.Domain.Handlers.Settings.Profile
{
    public class UpdateProfileHandler : IRequestHandler<RequestUpdateProfile, BaseResponse>
    {
        protected virtual ProfileService _profileService { get; }
        protected virtual ProfileMapper _profileMapper { get; }

        /// <summary>
        /// Sets neither dependency, so a derived type must override both virtual properties before
        /// Handle can work.
        /// </summary>
        protected UpdateProfileHandler() { }

        public UpdateProfileHandler(
            ProfileService profileService,
            ProfileMapper profileMapper)
        {
            _profileService = profileService;
            _profileMapper = profileMapper;
        }

        public async Task<BaseResponse> Handle(RequestUpdateProfile request, CancellationToken cancellationToken)
        {
            try
            {
                // Mapping runs inside the try block, so an exception from ProfileMapper.Map is
                // reported the same way as one from the update.
                await _profileService.UpdateAsync(_profileMapper.Map(request.Profile));

                return new BaseResponse(true);
            }
            catch (Exception e)
            {
                return new BaseResponse(false, e.Message);
            }
        }

        public static class PrivateNames
        {
            public static string _profileService { get { return nameof(_profileService); } }
            /// <summary>
            /// Both return the property names as text: "_profileService" and "_profileMapper".
            /// </summary>
            public static string _profileMapper { get { return nameof(_profileMapper); } }
        }
    }
}
