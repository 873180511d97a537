using System.Text.Encodings.Web;
using System.Text.Json;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Printer;
using Aura.Monolith.API.Contract.Responses;
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Entitites;
using Aura.Monolith.Domain.Mappers;
using Aura.Monolith.Domain.Repositories;
using MediatR;
using ExtruderCMapper = Aura.Monolith.Domain.Mappers.ExtruderCMapper;
using ExtruderPMapper = Aura.Monolith.Domain.Mappers.ExtruderPMapper;

namespace Aura.Monolith.Domain.Handlers.Settings.Printer;

using Slot = Aura.Monolith.Domain.Entities.Slot;
using ExtruderP = Aura.Monolith.Domain.Entities.ExtruderP;
using ExtruderC = Aura.Monolith.Domain.Entities.ExtruderC;

/// <summary>
/// Overwrites an AP printer with a user printer's settings, as OverwriteApPlasticHandler does for
/// plastics: the target keeps its key, name, source and template link; the result is exported
/// with the target's slots, extruders, setting sets and slot materials. Without a target, the
/// source itself is exported marked as AP data.
/// </summary>
public class OverwriteApPrinterHandler : IRequestHandler<RequestOverwriteApPrinter, BaseResponse<ExportPrinterResponse>>
{
    private readonly IPrinterPropertiesRepository _printerPropertiesRepository;
    private readonly PrinterPropertiesMapper _printerPropertiesMapper;
    private readonly SlotMapper _slotMapper;
    private readonly ExtruderPMapper _extruderPMapper;
    private readonly ExtruderCMapper _extruderCMapper;
    private readonly SettingSetMapper _settingSetMapper;
    private readonly SlotExtruderMaterialMapper _slotExtruderMaterialMapper;

    public OverwriteApPrinterHandler(
        IPrinterPropertiesRepository printerPropertiesRepository,
        PrinterPropertiesMapper printerPropertiesMapper,
        SlotMapper slotMapper,
        ExtruderPMapper extruderPMapper,
        ExtruderCMapper extruderCMapper,
        SettingSetMapper settingSetMapper,
        SlotExtruderMaterialMapper slotExtruderMaterialMapper)
    {
        _printerPropertiesRepository = printerPropertiesRepository;
        _printerPropertiesMapper = printerPropertiesMapper;
        _slotMapper = slotMapper;
        _extruderPMapper = extruderPMapper;
        _extruderCMapper = extruderCMapper;
        _settingSetMapper = settingSetMapper;
        _slotExtruderMaterialMapper = slotExtruderMaterialMapper;
    }

    public async Task<BaseResponse<ExportPrinterResponse>> Handle(RequestOverwriteApPrinter request, CancellationToken cancellationToken)
    {
        try
        {
            var source = await _printerPropertiesRepository.ReadByIdAsync(request.SourcePrinterId, true);
            if (source == null)
            {
                return new BaseResponse<ExportPrinterResponse>(false, null, "Source printer not found");
            }

            if (source.IsBelmetoApproved)
            {
                return new BaseResponse<ExportPrinterResponse>(false, null, "Source printer must be non-AP data");
            }

            if (request.TargetApPrinterId is null)
            {
                var sourceData = BuildExportData(source) with { Printer = _printerPropertiesMapper.Map(source) with { IsBelmetoApproved = true } };
                var sourceFilePath = ExportPrinterHandler.ResolveExportPath(request.ExportPath, source.Id);
                await WriteExportAsync(sourceFilePath, sourceData, cancellationToken);
                return new BaseResponse<ExportPrinterResponse>(true, new ExportPrinterResponse(sourceFilePath, sourceData));
            }

            var target = await _printerPropertiesRepository.ReadByIdAsync(request.TargetApPrinterId, true);
            if (target == null)
            {
                return new BaseResponse<ExportPrinterResponse>(false, null, "Target AP printer not found");
            }

            if (!target.IsBelmetoApproved)
            {
                return new BaseResponse<ExportPrinterResponse>(false, null, "Target printer must be AP data");
            }

            var replacement = PrinterProperties.FromAuraModel(target.GetScopedId(), source, target.IsBelmetoApproved);
            replacement.Key = target.Key;
            replacement.Name = target.Name;
            replacement.NameOver = target.NameOver;
            replacement.SourceType = target.SourceType;
            replacement.SourceProjectId = target.SourceProjectId;
            replacement.OriginalApTemplateId = target.OriginalApTemplateId;

            await _printerPropertiesRepository.ApplyChangesAsync(target, replacement);

            var data = BuildExportData(target);
            var filePath = ExportPrinterHandler.ResolveExportPath(request.ExportPath, target.Id);
            await WriteExportAsync(filePath, data, cancellationToken);

            return new BaseResponse<ExportPrinterResponse>(true, new ExportPrinterResponse(filePath, data));
        }
        catch (Exception e)
        {
            return new BaseResponse<ExportPrinterResponse>(false, null, e.Message);
        }
    }

    private ExportPrinterData BuildExportData(PrinterProperties printer)
    {
        var slots = (printer.Slots ?? Array.Empty<Slot>()).ToList();
        var slotMaterials = slots
            .SelectMany(slot => slot.SlotExtruderMaterials ?? Array.Empty<SlotExtruderMaterialEntity>())
            .GroupBy(sem => (sem.Id, sem.CompanyId, sem.UserId, sem.ProjectId))
            .Select(group => group.First())
            .ToList();

        return new ExportPrinterData(
            "Printer",
            _printerPropertiesMapper.Map(printer),
            slots.Select(_slotMapper.Map).ToList(),
            (printer.ExtruderPs ?? Array.Empty<ExtruderP>()).Select(_extruderPMapper.Map).ToList(),
            (printer.ExtruderCs ?? Array.Empty<ExtruderC>()).Select(_extruderCMapper.Map).ToList(),
            (printer.SettingSets ?? Array.Empty<SettingSet>()).Select(_settingSetMapper.Map).ToList(),
            slotMaterials.Select(_slotExtruderMaterialMapper.Map).ToList());
    }

    private static async Task WriteExportAsync<T>(string filePath, T data, CancellationToken cancellationToken)
    {
        var directory = Path.GetDirectoryName(filePath);
        if (!string.IsNullOrWhiteSpace(directory) && !Directory.Exists(directory))
        {
            Directory.CreateDirectory(directory);
        }

        var options = new JsonSerializerOptions { WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        await File.WriteAllTextAsync(filePath, JsonSerializer.Serialize(data, options), cancellationToken);
    }
}
