/*
 * Immutable positional records describing a printer export, which pairs a file path with the
 * exported printer data.
 */
using System.Collections.Generic;
using Aura.Models.DTO.Settings;
using Aura.Models.DTO.Settings.TypedProfiles;

namespace Aura.Monolith.API.Contract.Responses;

public record ExportPrinterResponse(string FilePath, ExportPrinterData Data);

/// <summary>
/// Record equality compares these lists by reference, not by their contents.
/// </summary>
public record ExportPrinterData(
    string TemplateType,
    PrinterDTO Printer,
    List<SlotDTO> Slots,
    List<ExtruderPDTO> ExtruderPs,
    List<ExtruderCDTO> ExtruderCs,
    List<SettingSetDTO> SettingSets,
    List<SlotExtruderMaterialEntityDTO> SlotExtruderMaterials);
