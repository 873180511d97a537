using System.Collections.Generic;
namespace Aura.Models.DTO.Settings;

/// <summary>
/// Wraps a list of plastic entries as one payload, as CompositeDTOs does for composites.
/// </summary>
public record PlasticDTOs(List<PlasticDTO> Items);
