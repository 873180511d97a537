/*
 * Carries an exported profile group with its template type and profile materials.
 */
using System.Collections.Generic;
using Aura.Models.DTO.Settings;
using Aura.Models.DTO.Settings.TypedProfiles;

namespace Aura.Monolith.API.Contract.Responses;

/// <summary>
/// When omitted, the three typed profile lists default to null, not to empty lists.
/// </summary>
public record ExportProfileGroupData(
    string TemplateType,
    ProfileGroupDTO ProfileGroup,
    List<ProfileMaterialDTO> ProfileMaterials,
    List<SpeedyProfileDTO>? SpeedyProfiles = null,
    List<ReinForcedProfileDTO>? ReinForcedProfiles = null,
    List<FortifiedProfileDTO>? FortifiedProfiles = null);
