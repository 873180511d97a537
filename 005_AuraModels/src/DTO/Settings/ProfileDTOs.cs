/*
 * Immutable record shapes for moving profile groups, their materials and typed profiles; each
 * plural record wraps one Items list, and ProfileGroupResponse bundles a group with its materials
 * and three typed profile lists.
 */
using Aura.Models.DTO.Settings.TypedProfiles;
using System.ComponentModel.DataAnnotations;
using System.Text.Json;

namespace Aura.Models.DTO.Settings;

public record ProfileDTOs(List<ProfileDTO> Items);

public record ProfileGroupDTO(
    Guid Id,
    Guid? CompanyId,
    Guid? UserId,
    Guid? ProjectId,
    Guid? OriginalApTemplateId,
    string Name,
    int PrinterType,
    bool IsBelmetoApproved);

public record ProfileGroupDTOs(List<ProfileGroupDTO> Items);

public record ProfileGroupResponse(
    ProfileGroupDTO ProfileGroup,
    List<ProfileMaterialDTO> ProfileMaterials,
    List<SpeedyProfileDTO> SpeedyProfiles,
    List<ReinForcedProfileDTO> ReinForcedProfiles,
    List<FortifiedProfileDTO> FortifiedProfiles);

/// <summary>
/// ProfileGroupId is non-nullable, so every material names its group, while CompositeId and
/// PlasticId may be null.
/// </summary>
public record ProfileMaterialDTO(
    Guid Id,
    Guid? CompanyId,
    Guid? UserId,
    Guid? ProjectId,
    Guid ProfileGroupId,
    Guid? CompositeId,
    Guid? PlasticId);

public record ProfileMaterialDTOs(List<ProfileMaterialDTO> Items);
