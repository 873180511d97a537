/*
 * Deletes a profile group for a MediatR request by passing its Id to
 * ProfileGroupService.DeleteAsync, and reports the outcome as a BaseResponse instead of letting
 * exceptions escape.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.ProfileGroup;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.ProfileGroup
{
    public class DeleteProfileGroupHandler : IRequestHandler<RequestDeleteProfileGroup, BaseResponse>
    {
        protected virtual ProfileGroupService _profileGroupService { get; }

        /// <summary>
        /// Leaves _profileGroupService unset, so Handle on an instance built this way dereferences
        /// null unless a subclass overrides the virtual property.
        /// </summary>
        protected DeleteProfileGroupHandler()
        {
        }

        public DeleteProfileGroupHandler(ProfileGroupService profileGroupService)
        {
            _profileGroupService = profileGroupService;
        }

        public async Task<BaseResponse> Handle(RequestDeleteProfileGroup request, CancellationToken cancellationToken)
        {
            try
            {
                await _profileGroupService.DeleteAsync(request.Id);
                return new BaseResponse(true);
            }
            catch (Exception ex)
            {
                return new BaseResponse(false, ex.Message);
            }
        }

        public static class PrivateNames
        {
            /// <summary>
            /// Returns the literal member name "_profileGroupService".
            /// </summary>
            public static string _profileGroupService => nameof(_profileGroupService);
        }
    }
}
