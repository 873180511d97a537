using Aura.Models.DTO.Settings;

namespace Aura.Models.DTO.Project;

public record ProjectDataDTO(
	List<PartDTO> Parts,
	List<SlotExtruderMaterialDTO> SlotExtruderMaterials,
	SettingsSetDTO SettingsSet
)
{
	/// <summary>
	/// Optional list of project print pause events.
	/// </summary>
	public IReadOnlyList<ProjectPrintPauseDTO> PrintPauses { get; init; } = Array.Empty<ProjectPrintPauseDTO>();
}

public sealed record ProjectPrintPauseDTO(
	long PrintZUM,
	string Reason,
	string Message
);
