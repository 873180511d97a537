/*
 * Imports a printer definition from a JSON export file. Handle validates the path and the parsed
 * content, then decides whether the printer keeps its exported id or gets fresh ids. If it keeps
 * its id, any stored copy is deleted first, and then the rebuilt entity graph is added.
 * MapImportData turns the export's DTOs into a PrinterProperties entity with its slots, ExtruderP
 * and ExtruderC lists, slot materials and setting sets, stamping each with the caller's company,
 * user and target printer id and clearing project ids. BuildImportResponse maps that same graph
 * back to DTOs for the reply, so the response carries the ids that were actually added.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using Aura.Models.DTO.Settings;
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Printer;
using Aura.Monolith.API.Contract.Responses;
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Entitites;
using Aura.Monolith.Domain.Handlers.Settings;
using Aura.Monolith.Domain.Mappers;
using Aura.Monolith.Domain.Repositories;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Printer;

using Slot = Aura.Monolith.Domain.Entities.Slot;
using ExtruderP = Aura.Monolith.Domain.Entities.ExtruderP;
using ExtruderC = Aura.Monolith.Domain.Entities.ExtruderC;

/// <summary>
/// MediatR handler that answers a RequestImportPrinter with a BaseResponse wrapping the imported
/// printer and all of its child collections.
/// </summary>
public class ImportPrinterHandler : IRequestHandler<RequestImportPrinter, BaseResponse<ImportPrinterResponse>>
{
    protected virtual IPrinterPropertiesRepository _printerPropertiesRepository { get; }
    protected virtual PrinterPropertiesMapper _printerPropertiesMapper { get; }
    protected virtual SlotMapper _slotMapper { get; }
    protected virtual ExtruderPMapper _extruderPMapper { get; }
    protected virtual ExtruderCMapper _extruderCMapper { get; }
    protected virtual SettingSetMapper _settingSetMapper { get; }
    protected virtual SlotExtruderMaterialMapper _slotExtruderMaterialMapper { get; }

    /// <summary>
    /// Leaves every dependency null, so a subclass must override the virtual properties before
    /// Handle can run.
    /// </summary>
    protected ImportPrinterHandler() { }

    public ImportPrinterHandler(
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

    public async Task<BaseResponse<ImportPrinterResponse>> Handle(RequestImportPrinter request, CancellationToken cancellationToken)
    {
        try
        {
            // Checks run in order: path, file existence, parse, template type. Each failure
            // returns an unsuccessful response with a message instead of throwing.
            if (string.IsNullOrWhiteSpace(request.FilePath))
            {
                return new BaseResponse<ImportPrinterResponse>(false, null, "FilePath must be provided", null, null);
            }

            if (!File.Exists(request.FilePath))
            {
                return new BaseResponse<ImportPrinterResponse>(false, null, "File not found", null, null);
            }

            var raw = await File.ReadAllTextAsync(request.FilePath, cancellationToken);
            // Property names match case-insensitively, so the casing of keys in the export file
            // need not match the DTO properties.
            var jsonOptions = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = true
            };
            var data = JsonSerializer.Deserialize<ExportPrinterData>(raw, jsonOptions);
            if (data == null)
            {
                return new BaseResponse<ImportPrinterResponse>(false, null, "Invalid export data", null, null);
            }

            if (!string.Equals(data.TemplateType, "Printer", StringComparison.OrdinalIgnoreCase))
            {
                return new BaseResponse<ImportPrinterResponse>(false, null, "Invalid template type", null, null);
            }

            // An imported printer is never added with IsBelmetoApproved set. The with-expressions
            // build altered copies of the records rather than changing the parsed data in place.
            if (data.Printer.IsBelmetoApproved)
            {
                data = data with { Printer = data.Printer with { IsBelmetoApproved = false } };
            }

            // The stored printer is looked up by the exported id, scoped to the requesting company
            // and user.
            var originalPrinterId = data.Printer.Id;
            var existingPrinter = await _printerPropertiesRepository.ReadByIdAsync(new ScopedId(
                    originalPrinterId,
                    request.CompanyId,
                    request.UserId,
                    null
            ), true);

            // Remapping happens when a printer with that id already exists and either Overwrite is
            // off or the stored one has IsBelmetoApproved set. For example, with Overwrite on and
            // an unapproved stored printer, the exported ids are kept. With no stored printer,
            // they are always kept.
            var shouldRemap = existingPrinter != null && (!request.Overwrite || existingPrinter.IsBelmetoApproved);
            var targetPrinterId = shouldRemap ? Guid.NewGuid() : originalPrinterId;

            // Runs only in the case where ids are kept and a copy exists, so the old printer with
            // the same id is removed before the new graph with that id is added.
            if (existingPrinter != null && !existingPrinter.IsBelmetoApproved && request.Overwrite)
            {
                await _printerPropertiesRepository.DeleteAsync(existingPrinter);
            }

            var mapped = MapImportData(data, request.CompanyId, request.UserId, targetPrinterId, shouldRemap);

            await _printerPropertiesRepository.AddAsync(mapped);
            return new BaseResponse<ImportPrinterResponse>(true, BuildImportResponse(mapped), null, null, null);
        }
        catch (JsonException jex)
        {
            // Malformed JSON or values of the wrong type land here. The detail goes only to the
            // console, and the caller gets a fixed message.
            Console.WriteLine($"Import printer JSON failed: {jex.Message}");
            return new BaseResponse<ImportPrinterResponse>(false, null, "Invalid export data: JSON contains unexpected fields or invalid values", null, null);
        }
        catch (Exception ex)
        {
            // Any other failure is returned as the exception's own message, including a
            // KeyNotFoundException from a dangling reference during remapping.
            return new BaseResponse<ImportPrinterResponse>(false, null, ex.Message, null, null);
        }
    }

    private ImportPrinterResponse BuildImportResponse(PrinterProperties printer)
    {
        // Null collections on the entity are treated as empty, so the response lists are never
        // null.
        var mappedSlots = (printer.Slots ?? Array.Empty<Slot>()).ToList();
        // Materials are gathered from every slot and deduplicated on the four-part key (Id,
        // CompanyId, UserId, ProjectId), keeping the first occurrence.
        var mappedSlotMaterials = mappedSlots
            .SelectMany(slot => slot.SlotExtruderMaterials ?? Array.Empty<SlotExtruderMaterialEntity>())
            .GroupBy(sem => (sem.Id, sem.CompanyId, sem.UserId, sem.ProjectId))
            .Select(group => group.First())
            .ToList();

        return new ImportPrinterResponse(
                _printerPropertiesMapper.Map(printer),
                mappedSlots.Select(_slotMapper.Map).ToList(),
                (printer.ExtruderPs ?? Array.Empty<ExtruderP>()).Select(_extruderPMapper.Map).ToList(),
                (printer.ExtruderCs ?? Array.Empty<ExtruderC>()).Select(_extruderCMapper.Map).ToList(),
                (printer.SettingSets ?? Array.Empty<SettingSet>()).Select(_settingSetMapper.Map).ToList(),
                mappedSlotMaterials.Select(_slotExtruderMaterialMapper.Map).ToList());
    }

    private PrinterProperties MapImportData(
        ExportPrinterData data,
        Guid companyId,
        Guid userId,
        Guid printerId,
        bool remapIds)
    {
        // Each map holds old id to new id for one kind of child. They are filled only when
        // remapping; otherwise they stay empty and are never read.
        var slotIdMap = new Dictionary<Guid, Guid>();
        var extruderPIdMap = new Dictionary<Guid, Guid>();
        var extruderCIdMap = new Dictionary<Guid, Guid>();
        var semIdMap = new Dictionary<Guid, Guid>();
        var settingSetIdMap = new Dictionary<Guid, Guid>();

        if (remapIds)
        {
            // If the export holds two items of one kind with the same id, the indexer overwrites
            // the entry, so both would receive the id generated last.
            foreach (var slot in data.Slots)
            {
                slotIdMap[slot.Id] = Guid.NewGuid();
            }

            foreach (var extruderP in data.ExtruderPs)
            {
                extruderPIdMap[extruderP.Id] = Guid.NewGuid();
            }

            foreach (var extruderC in data.ExtruderCs)
            {
                extruderCIdMap[extruderC.Id] = Guid.NewGuid();
            }

            foreach (var slotMaterial in data.SlotExtruderMaterials)
            {
                semIdMap[slotMaterial.Id] = Guid.NewGuid();
            }

            foreach (var settingSet in data.SettingSets)
            {
                settingSetIdMap[settingSet.Id] = Guid.NewGuid();
            }
        }

        // The printer is stamped with the target id and the caller's company and user, and is
        // detached from any project.
        var printerDto = data.Printer with {
            Id = printerId,
            CompanyId = companyId,
            UserId = userId,
            ProjectId = null
        };

        var mapped = _printerPropertiesMapper.Map(printerDto);

        var slots = new List<Slot>();
        foreach (var dto in data.Slots)
        {
            // When remapping, every slot id comes from slotIdMap, which holds every exported slot,
            // so this lookup cannot miss.
            var newId = remapIds ? slotIdMap[dto.Id] : dto.Id;
            var slot = _slotMapper.Map(dto with {
                Id = newId,
                CompanyId = companyId,
                UserId = userId,
                ProjectId = null,
                PrinterId = printerId
            });
            slots.Add(slot);
        }

        var extruderPs = data.ExtruderPs.Select(dto =>
        {
            var newId = remapIds ? extruderPIdMap[dto.Id] : dto.Id;
            return _extruderPMapper.Map(dto with {
                Id = newId,
                CompanyId = companyId,
                UserId = userId,
                ProjectId = null,
                PrinterId = printerId
            });
        }).ToList();

        var extruderCs = data.ExtruderCs.Select(dto =>
        {
            var newId = remapIds ? extruderCIdMap[dto.Id] : dto.Id;
            return _extruderCMapper.Map(dto with {
                Id = newId,
                CompanyId = companyId,
                UserId = userId,
                ProjectId = null,
                PrinterId = printerId
            });
        }).ToList();

        // Keyed by the new slot id. Duplicate slot ids make ToDictionary throw an
        // ArgumentException, which the general catch in Handle returns as a failure.
        var slotKeyLookup = slots.ToDictionary(s => s.Id, s => s.Key);

        var mappedMaterials = data.SlotExtruderMaterials.Select(dto =>
        {
            var newId = remapIds ? semIdMap[dto.Id] : dto.Id;
            // When remapping, a material whose SlotId, ExtruderCId or ExtruderPId is not among the
            // exported items throws KeyNotFoundException. Without remapping, the ids pass through
            // unchecked.
            var newSlotId = remapIds ? slotIdMap[dto.SlotId] : dto.SlotId;
            var newExtruderCId = dto.ExtruderCId.HasValue
                ? (remapIds ? extruderCIdMap[dto.ExtruderCId.Value] : dto.ExtruderCId.Value)
                : (Guid?)null;
            var newExtruderPId = dto.ExtruderPId.HasValue
                ? (remapIds ? extruderPIdMap[dto.ExtruderPId.Value] : dto.ExtruderPId.Value)
                : (Guid?)null;
            // Copies the slot's Key onto the material. The value is 0 only when no slot has that
            // id, which can happen only without remapping. For example, a material pointing at
            // exported slot A under remap gets A's new id, and the key of that slot.
            var slotKey = slotKeyLookup.TryGetValue(newSlotId, out var key) ? key : 0;
            // Positional arguments set project to null and point the material at the target
            // printer. CompositeId and PlasticId are copied unchanged.
            return new SlotExtruderMaterialEntity(
                newId,
                companyId,
                userId,
                null,
                newSlotId,
                printerId,
                slotKey,
                dto.CompositeId,
                newExtruderCId,
                newExtruderPId,
                dto.PlasticId
            );
        }).ToList();

        var mappedSettingSets = data.SettingSets.Select(dto =>
        {
            // Maps a slot material reference on a setting set through semIdMap, leaving null as
            // null. Under remap, a reference to a material absent from the export throws.
            Guid? MapSetSemId(Guid? semId)
            {
                if (!semId.HasValue)
                {
                    return null;
                }
                return remapIds ? semIdMap[semId.Value] : semId.Value;
            }

            var newId = remapIds ? settingSetIdMap[dto.Id] : dto.Id;
            // The second argument is always 0 and the last is null here. Profile ids are copied
            // unchanged, since they refer outside the export.
            return new SettingSet(
                newId,
                0,
                companyId,
                printerId,
                dto.ProfileId,
                dto.ProfileGroupId,
                MapSetSemId(dto.Inset0SemId),
                MapSetSemId(dto.InsetXPSemId),
                MapSetSemId(dto.InfillPSolidSemId),
                MapSetSemId(dto.InfillPCellularSemId),
                MapSetSemId(dto.SupportSemId),
                MapSetSemId(dto.SupportInterfaceSemId),
                MapSetSemId(dto.BrimSemId),
                MapSetSemId(dto.SkirtSemId),
                MapSetSemId(dto.InsetXFSemId),
                MapSetSemId(dto.InfillFSemId),
                userId,
                null);
        }).ToList();

        // Materials are grouped by their new slot id so each slot can be given its own list in one
        // pass.
        var materialsBySlotId = mappedMaterials
            .GroupBy(s => s.SlotId)
            .ToDictionary(g => g.Key, g => g.ToList());

        foreach (var slot in slots)
        {
            // Materials whose slot id matches no slot are attached nowhere and so are absent from
            // the returned graph.
            if (materialsBySlotId.TryGetValue(slot.Id, out var slotMaterials))
            {
                slot.SlotExtruderMaterials = slotMaterials;
            }
        }

        // The assembled children replace whatever the mapper set on the printer entity. This graph
        // is what Handle adds and then maps back in BuildImportResponse.
        mapped.Slots = slots;
        mapped.ExtruderPs = extruderPs;
        mapped.ExtruderCs = extruderCs;
        mapped.SettingSets = mappedSettingSets;
        return mapped;
    }

    /// <summary>
    /// Returns each listed property's name as a string computed by nameof, so renaming a property
    /// also changes its string here.
    /// </summary>
    public static class PrivateNames
    {
        public static string _printerPropertiesRepository => nameof(_printerPropertiesRepository);
        public static string _printerPropertiesMapper => nameof(_printerPropertiesMapper);
        public static string _slotMapper => nameof(_slotMapper);
        public static string _extruderPMapper => nameof(_extruderPMapper);
        public static string _extruderCMapper => nameof(_extruderCMapper);
    }
}
