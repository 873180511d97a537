/*
 * Wraps a list of speedy profile DTOs as one response body.
 */
using System.Collections.Generic;

namespace Aura.Monolith.API.Contract.Responses;

public record SpeedyProfileDTOs(List<Models.DTO.Settings.TypedProfiles.SpeedyProfileDTO> Items);
