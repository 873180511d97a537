/*
 * Handles a create-profile request by choosing an identifier, then either creating a new profile
 * or duplicating an existing one under that identifier. It optionally attaches the profile to a
 * group with a follow-up update and maps the stored entity to a ProfileDTO. Any exception along
 * the way becomes a failure response that carries only the message.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.DTO.Settings;
using Aura.Monolith.API.Contract.Requests.Settings.Profile;
using Aura.Monolith.Domain.Mappers;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Profile;

public class CreateProfileHandler : IRequestHandler<RequestCreateProfile, BaseResponse<ProfileDTO>>
{
    public static class PrivateNames
    {
        public static string _profileService => "_profileService";
        public static string _profileMapper => "_profileMapper";
    }
	protected virtual ProfileService _profileService { get; }
	protected virtual ProfileMapper _profileMapper { get; }
	protected CreateProfileHandler(){}
    public CreateProfileHandler(
        ProfileService profileService,
        ProfileMapper profileMapper)
    {
        _profileService = profileService;
        _profileMapper = profileMapper;
    }
	
    public async Task<BaseResponse<ProfileDTO>> Handle(RequestCreateProfile request, CancellationToken cancellationToken)
    {
        try
        {
            // A TargetId supplied by the caller wins. Otherwise a new Guid is scoped to the
            // request's company and user.
            var id = request.Outer.TargetId ?? new ScopedId(Guid.NewGuid(), request.CompanyId, request.UserId);

            var newProfile = request.Outer.OriginId != null
                ? await _profileService.DuplicateAsync(request.Outer.OriginId, id)
                : await _profileService.CreateAsync(id);
            // The group is written by a second save. If that save fails, the handler reports
            // failure even though the profile was already created or duplicated.
            if (request.Outer.ProfileGroupId != null) {
                newProfile.ProfileGroupId = request.Outer.ProfileGroupId;
                await _profileService.UpdateAsync(newProfile);
            }
            var dto = _profileMapper.Map(newProfile);

            return new BaseResponse<ProfileDTO>(true, dto);
        }
        catch (Exception e)
        {
            // Data is null on failure, so callers must check the success flag first.
            return new BaseResponse<ProfileDTO>(false, null!, e.Message);
        }
    }
}
