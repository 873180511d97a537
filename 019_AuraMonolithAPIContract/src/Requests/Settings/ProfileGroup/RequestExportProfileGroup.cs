/*
 * MediatR request carrying a profile group, its materials and typed profile lists, to be exported
 * to the given path.
 */
using System.Collections.Generic;
using MediatR;

using Aura.API.Contract.Internal.BaseResponse;

using Aura.Monolith.API.Contract.Responses;

using Aura.Models.DTO.Settings;
using Aura.Models.DTO.Settings.TypedProfiles;

namespace Aura.Monolith.API.Contract.Requests.Settings.ProfileGroup;

/// <summary>
/// Only the path, group and materials are required; the three typed profile lists default to null
/// when omitted, so they may arrive as null.
/// </summary>
public record RequestExportProfileGroup(string ExportPath, ProfileGroupDTO ProfileGroup, List<ProfileMaterialDTO> ProfileMaterials, List<SpeedyProfileDTO>? SpeedyProfiles = null, List<ReinForcedProfileDTO>? ReinForcedProfiles = null, List<FortifiedProfileDTO>? FortifiedProfiles = null) : IRequest<BaseResponse<ExportProfileGroupResponse>>;
