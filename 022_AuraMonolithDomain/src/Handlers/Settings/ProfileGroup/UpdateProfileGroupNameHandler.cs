/*
 * Renames a profile group by handing the request's id and new value to the profile group service.
 * It answers success if the call completes and a failure with the exception message if it throws.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.DTO.Settings;
using Aura.Models;

using Aura.Monolith.API.Contract.Requests.Settings.ProfileGroup;
using Aura.Monolith.Domain.Entities;
using MediatR;
using Aura.Monolith.Domain.Repositories;
using Aura.Monolith.Domain.Services.SettingServices;
using Aura.Monolith.Domain.Mappers;

namespace Aura.Monolith.Domain.Handlers.Settings.ProfileGroup
{
    public class UpdateProfileGroupNameHandler : IRequestHandler<RequestUpdateProfileGroupName, BaseResponse>
    {
        protected virtual ProfileGroupService _profileGroupService { get; }

        /// <summary>
        /// Leaves the service unset, so only subclasses overriding the virtual property can use
        /// Handle with this constructor.
        /// </summary>
        protected UpdateProfileGroupNameHandler()
        {
        }
        public UpdateProfileGroupNameHandler(ProfileGroupService profileGroupService)
        {
            _profileGroupService = profileGroupService;
        }

        public async Task<BaseResponse> Handle(RequestUpdateProfileGroupName request, CancellationToken cancellationToken)
        {
            try
            {
                // The handler does no checks of its own on Value, so empty or duplicate names pass
                // straight through to the service.
                await _profileGroupService.UpdateNameAsync(request.Id, request.Value);
                return new BaseResponse(true);
            }
            catch (Exception ex)
            {
                return new BaseResponse(false, ex.Message, null,null);
            }
        }
    }
}
