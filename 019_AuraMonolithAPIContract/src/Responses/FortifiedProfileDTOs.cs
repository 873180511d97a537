/*
 * Wraps a list of fortified profile DTOs as one response body.
 */
using System.Collections.Generic;

namespace Aura.Monolith.API.Contract.Responses;

public record FortifiedProfileDTOs(List<Models.DTO.Settings.TypedProfiles.FortifiedProfileDTO> Items);
