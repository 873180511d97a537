/*
 * Loads every profile for the request's company and user from the repository. It maps each entity
 * with ProfileMapper and returns them as ProfileDTOs; errors become a failure response with only
 * the message.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.DTO.Settings;
using Aura.Monolith.API.Contract.Requests.Settings.Profile;
using Aura.Monolith.Domain.Mappers;
using Aura.Monolith.Domain.Repositories;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Profile;

public class ReadAllProfilesHandler : IRequestHandler<RequestReadAllProfiles, BaseResponse<ProfileDTOs>>
{
    public static class PrivateNames
    {
        public static string _profileRepository => "_profileRepository";
        public static string _profileMapper => "_profileMapper";
    }
	protected virtual IProfileRepository _profileRepository { get; }
	protected virtual ProfileMapper _profileMapper { get; }
	protected ReadAllProfilesHandler(){}
    public ReadAllProfilesHandler(
        IProfileRepository profileRepository,
        ProfileMapper profileMapper)
    {
        _profileRepository = profileRepository;
        _profileMapper = profileMapper;
    }
	
    public async Task<BaseResponse<ProfileDTOs>> Handle(RequestReadAllProfiles request, CancellationToken cancellationToken)
    {
        try
        {
            // The third argument is passed as false. If no profiles are found, the response is
            // still a success with an empty list, and no fallback is used.
            var profiles = await _profileRepository.ReadByCompanyAndUserIdAsync(request.CompanyId, request.UserId, false);
            // ToList runs the mapping immediately, inside the try, so an exception from the mapper
            // is caught here as well.
            var dtos = profiles.Select(a => _profileMapper.Map(a)).ToList();
            return new BaseResponse<ProfileDTOs>(true, new ProfileDTOs(dtos));
        }
        catch (Exception e)
        {
            return new BaseResponse<ProfileDTOs>(false, null!, e.Message);
        }
    }
}
