/*
 * Declares a MediatR request that bundles an export path and a PrinterDTO with lists of slot,
 * extruder, setting set and slot-extruder-material DTOs, answered with an ExportPrinterResponse
 * inside a BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.DTO.Settings;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Printer
{
    /// <summary>
    /// Record equality compares these List fields by reference, not by their contents.
    /// </summary>
    public record RequestExportPrinter(string ExportPath,
        PrinterDTO Printer,
        List<SlotDTO> Slots,
        List<ExtruderPDTO> ExtruderPs,
        List<ExtruderCDTO> ExtruderCs,
        List<SettingSetDTO> SettingSets,
        List<SlotExtruderMaterialEntityDTO> SlotExtruderMaterials
        ) : IRequest<BaseResponse<ExportPrinterResponse>>;

}
