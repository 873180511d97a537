/*
 * Wraps a list of reinforced profile DTOs as one response body.
 */
using System.Collections.Generic;

namespace Aura.Monolith.API.Contract.Responses;

public record ReinForcedProfileDTOs(List<Models.DTO.Settings.TypedProfiles.ReinForcedProfileDTO> Items);
