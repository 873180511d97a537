using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.DTO.Settings;
using Aura.Monolith.API.Contract.Requests.Settings.ProfileGroup;
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Mappers;
using Aura.Monolith.Domain.Repositories;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Aura.Monolith.Domain.Handlers.Settings.ProfileGroup;

/// <summary>
/// Handles creating both, a new or a duplicate profile group
///
/// If OriginId is NOT NULL, handler will create a duplicate profile group.
///
/// NOTE: If OriginId is NOT NULL, a clone of its profiles will be created too.
///       These have their own ids generated.
///
/// If OriginId is NULL, handler will create a new profile group.
/// </summary>
public class CreateProfileGroupHandler(
    ProfileGroupService _profileGroupService,
    ProfileGroupMapper _profileGroupMapper,
    ProfileMaterialMapper _profileMaterialMapper,
    ITypedProfileRepository _typedProfileRepository)
    : IRequestHandler<RequestCreateProfileGroupInner, BaseResponse<ProfileGroupResponse>>
{
    /// <summary>
    /// These mappers are created per handler instance rather than injected, so they cannot be
    /// swapped through the container.
    /// </summary>
    private readonly Models.Mappers.TypedProfileToLegacyProfileMapper _typedProfileToLegacyProfileMapper = new();
    private readonly Models.Mappers.LegacyProfileToTypedProfileMapper _legacyProfileToTypedProfileMapper = new();
    private readonly Models.Mappers.TypedProfileEntityToDtoMapper _typedProfileEntityToDtoMapper = new();

    public async Task<BaseResponse<ProfileGroupResponse>> Handle(RequestCreateProfileGroupInner request, CancellationToken cancellationToken)
    {
        try
        {
            // Origin and Target must not be the same
            var targetId = request.Outer.TargetId ?? new ScopedId(System.Guid.NewGuid(), request.CompanyId, request.UserId);
            // A target equal to the origin is rejected with no error message, unlike failures from
            // the catch block. Only an explicit TargetId can match, because a generated one is a
            // new Guid.
            if (request.Outer.OriginId == targetId) return new BaseResponse<ProfileGroupResponse>(false, null);

            // If OriginId is NOT NULL: Duplicate
            Entities.ProfileGroup newProfileGroup = request.Outer.OriginId is not null 
                ? await _profileGroupService.DuplicateAsync(request.Outer.OriginId, targetId, request.Outer.OriginalApTemplateId ) 
                : await _profileGroupService.CreateAsync(targetId, request.Outer.OriginalApTemplateId);

            // Read typed profiles for response mapping
            var typedProfileDtos = await ReadTypedProfileDtosAsync(newProfileGroup.Profiles, newProfileGroup.Id);
            // The three lists are deconstructed positionally, so their order must match the
            // TypedProfileDtos record: speedy, reinforced, fortified.
            var (speedyProfiles, reinForcedProfiles, fortifiedProfiles) = typedProfileDtos;

            // Map to Response DTO
            ProfileGroupResponse mappedProfileGroup = new(
                _profileGroupMapper.Map(newProfileGroup),
                newProfileGroup.ProfileMaterials.Select(_profileMaterialMapper.Map).ToList(),
                speedyProfiles,
                reinForcedProfiles,
                fortifiedProfiles
            );

            // The response carries the group, its profile materials and the three typed profile
            // lists, all built from the one group returned by the service call.
            return new BaseResponse<ProfileGroupResponse>(true, mappedProfileGroup);
        }
        catch (System.Exception ex)
        {
            // Any failure, including one thrown while mapping after the group was already created
            // or duplicated, is reported as failure with a null payload.
            return new BaseResponse<ProfileGroupResponse>(false, null, ex.Message);
        }
    }

    /// <summary>
    /// Maps the legacy profiles to typed profile DTOs.
    /// Uses LegacyProfileToTypedProfileMapper -> TypedProfileEntityToDtoMapper.
    /// </summary>
    private async Task<TypedProfileDtos> ReadTypedProfileDtosAsync(IEnumerable<Entities.Profile> fallbackProfiles, System.Guid profileGroupId)
    {
        // Legacy entities -> typed profile entities -> DTOs
        List<Models.DTO.Settings.TypedProfiles.SpeedyProfileDTO> speedyProfiles = [];
        // Each typed list starts empty, so a group whose profiles map to none of a type yields an
        // empty list rather than null.
        List<Models.DTO.Settings.TypedProfiles.ReinForcedProfileDTO> reinForcedProfiles = [];
        List<Models.DTO.Settings.TypedProfiles.FortifiedProfileDTO> fortifiedProfiles = [];

        // Map each typed entity to the appropriate DTO list using TypedProfileEntityToDtoMapper
        var speedyEntities = _legacyProfileToTypedProfileMapper.Map(fallbackProfiles).OfType<Models.Entities.TypedProfiles.SpeedyProfileEntity>();
        // The same legacy profile set is passed to all three typed mappings, and each mapping
        // picks the profiles for its own type. The group id parameter is not used by any of them.
        speedyProfiles.AddRange(speedyEntities.Select(_typedProfileEntityToDtoMapper.Map));

        // The mappings run one after another.
        var reinForcedEntities = _legacyProfileToTypedProfileMapper.Map(fallbackProfiles).OfType<Models.Entities.TypedProfiles.ReinForcedProfileEntity>();
        reinForcedProfiles.AddRange(reinForcedEntities.Select(_typedProfileEntityToDtoMapper.Map));

        var fortifiedEntities = _legacyProfileToTypedProfileMapper.Map(fallbackProfiles).OfType<Models.Entities.TypedProfiles.FortifiedProfileEntity>();
        fortifiedProfiles.AddRange(fortifiedEntities.Select(_typedProfileEntityToDtoMapper.Map));

        // Always returns all three lists, empty or not, so callers never need to check for null.
        return new TypedProfileDtos(speedyProfiles, reinForcedProfiles, fortifiedProfiles);
    }

    /// <summary>
    /// Groups the three typed lists so they can be returned together and deconstructed in
    /// declaration order.
    /// </summary>
    private record TypedProfileDtos(
        List<Models.DTO.Settings.TypedProfiles.SpeedyProfileDTO> SpeedyProfiles,
        List<Models.DTO.Settings.TypedProfiles.ReinForcedProfileDTO> ReinForcedProfiles,
        List<Models.DTO.Settings.TypedProfiles.FortifiedProfileDTO> FortifiedProfiles);
}
