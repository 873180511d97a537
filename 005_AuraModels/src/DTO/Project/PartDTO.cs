/*
 * Record carrying one part with its layup rules, mask parts, marker data and enable flags.
 */
using System.Text.Json.Serialization;
using Aura.Models.DTO.Project;
using Aura2.Aura.Models.Enums;

namespace Aura.Models.DTO.Project;

public record PartDTO(
		Guid Id,
		string Name,
		[property: JsonConverter(typeof(JsonStringEnumConverter))]  ModelType? Type,
		string? Model,
		List<LayupRuleDTO> LayupRules,
		List<MaskPartDTO> MaskParts,
		List<PartMarkerDataDTO> MarkerDatas,
		bool IsEnabled,
		bool IsLayupsEnabled,
		bool IsMasksEnabled
);
