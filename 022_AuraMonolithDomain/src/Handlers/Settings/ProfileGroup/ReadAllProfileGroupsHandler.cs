/*
 * Loads all profile groups for the request's company and user from the repository, maps each
 * entity to a DTO with the profile group mapper, and returns them wrapped in a ProfileGroupDTOs
 * object. Errors from loading or mapping become a failed BaseResponse with the exception message.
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
    public class ReadAllProfileGroupsHandler : IRequestHandler<RequestReadAllProfileGroups, BaseResponse<ProfileGroupDTOs>>
    {
        protected virtual IProfileGroupRepository _profileGroupRepository { get; }
        protected virtual ProfileGroupMapper _profileGroupMapper { get; }

        /// <summary>
        /// Leaves both dependencies unset, so Handle relies on the public constructor or on
        /// subclasses overriding the virtual properties.
        /// </summary>
        protected ReadAllProfileGroupsHandler()
        {
        }
        public ReadAllProfileGroupsHandler(IProfileGroupRepository profileGroupRepository,ProfileGroupMapper profileGroupMapper)
        {
            _profileGroupRepository = profileGroupRepository;
            _profileGroupMapper = profileGroupMapper;
        }

        public async Task<BaseResponse<ProfileGroupDTOs>> Handle(RequestReadAllProfileGroups request, CancellationToken cancellationToken)
        {
            try
            {
                var profileGroups = await _profileGroupRepository.ReadByCompanyAndUserIdAsync(request.CompanyId, request.UserId);
                // Mapping keeps the repository's order. An empty result still gives a successful
                // response with an empty list, while a null result makes Select throw and turns
                // into a failure.
                var dtoList = profileGroups.Select(a => {
                    return _profileGroupMapper.Map(a);
                }).ToList();
                var groups = new ProfileGroupDTOs(dtoList);

                return new BaseResponse<ProfileGroupDTOs>(true, groups);
            }
            catch (Exception ex)
            {
                return new BaseResponse<ProfileGroupDTOs>(false, null, ex.Message, null, null);
            }
        }
    }
}
