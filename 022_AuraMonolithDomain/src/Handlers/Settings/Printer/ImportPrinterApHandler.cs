/*
 * Imports a printer exported as JSON into the requesting company and user's scope. Handle reads
 * the file, requires TemplateType "Printer", and looks up the export's printer Id within that
 * scope. If nothing is stored there, MapImportData builds a whole new printer graph (slots, both
 * extruder kinds, slot extruder materials and setting sets), flags it IsBelmetoApproved, and adds
 * it. If a flagged printer is stored, the printer record and its single ExtruderP and ExtruderC
 * are replaced in that order, keeping the stored identity, ownership and keys. Failures come back
 * as an unsuccessful BaseResponse instead of an exception, and both paths finish by mapping the
 * printer graph back to DTOs in BuildImportResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.DTO.Settings;
using Aura.Monolith.API.Contract.Requests.Settings.Printer;
using Aura.Monolith.API.Contract.Responses;
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Mappers;
using Aura.Monolith.Domain.Repositories;
using MediatR;
using System.Text.Json;

namespace Aura.Monolith.Domain.Handlers.Settings.Printer
{
    using Slot = Aura.Monolith.Domain.Entities.Slot;
    using ExtruderP = Aura.Monolith.Domain.Entities.ExtruderP;
    using ExtruderC = Aura.Monolith.Domain.Entities.ExtruderC;

    /// <summary>
    /// Handles RequestImportPrinterAp through MediatR and answers with the imported printer graph
    /// or an error message.
    /// </summary>
    public class ImportPrinterApHandler : IRequestHandler<RequestImportPrinterAp, BaseResponse<ImportPrinterResponse>>
    {
        /// <summary>
        /// Dependencies are get-only virtual properties set only by the public constructor.
        /// </summary>
        protected virtual IPrinterPropertiesRepository _printerPropertiesRepository { get; }
        protected virtual IExtruderPRepository _extruderPRepository { get; }
        protected virtual IExtruderCRepository _extruderCRepository { get; }
        protected virtual PrinterPropertiesMapper _printerPropertiesMapper { get; }
        protected virtual SlotMapper _slotMapper { get; }
        protected virtual ExtruderPMapper _extruderPMapper { get; }
        protected virtual ExtruderCMapper _extruderCMapper { get; }
        protected virtual SettingSetMapper _settingSetMapper { get; }
        protected virtual SlotExtruderMaterialMapper _slotExtruderMaterialMapper { get; }

        /// <summary>
        /// Leaves every dependency null, so Handle works on an instance made this way only if a
        /// subclass overrides the virtual properties.
        /// </summary>
        protected ImportPrinterApHandler() { }

        public ImportPrinterApHandler(
            IPrinterPropertiesRepository printerPropertiesRepository,
            IExtruderPRepository extruderPRepository,
            IExtruderCRepository extruderCRepository,
            PrinterPropertiesMapper printerPropertiesMapper,
            SlotMapper slotMapper,
            ExtruderPMapper extruderPMapper,
            ExtruderCMapper extruderCMapper,
            SettingSetMapper settingSetMapper,
            SlotExtruderMaterialMapper slotExtruderMaterialMapper)
        {
            _printerPropertiesRepository = printerPropertiesRepository;
            _extruderPRepository = extruderPRepository;
            _extruderCRepository = extruderCRepository;
            _printerPropertiesMapper = printerPropertiesMapper;
            _slotMapper = slotMapper;
            _extruderPMapper = extruderPMapper;
            _extruderCMapper = extruderCMapper;
            _settingSetMapper = settingSetMapper;
            _slotExtruderMaterialMapper = slotExtruderMaterialMapper;
        }

        /// <summary>
        /// Chooses between adding a new printer and overwriting an approved one. Every exception
        /// raised on either path, including those from reading the file, ends in the catch blocks
        /// below.
        /// </summary>
        public async Task<BaseResponse<ImportPrinterResponse>> Handle(RequestImportPrinterAp request, CancellationToken cancellationToken)
        {
            try
            {
                // Throws for a blank path, a missing file or malformed JSON, and returns null when
                // the file holds the JSON literal null.
                var data = await ReadExportDataAsync(request.FilePath, cancellationToken);

                // The template check ignores case, so "printer" and "PRINTER" are both accepted.
                if (data == null || !string.Equals(data.TemplateType, "Printer", StringComparison.OrdinalIgnoreCase))
                {
                    return new BaseResponse<ImportPrinterResponse>(false, null, "Invalid template type", null, null);
                }

                // Only the printer Id comes from the file. Company and user come from the request,
                // so the same export imported by another company finds no target and takes the add
                // path.
                var targetId = new ScopedId(data.Printer.Id, request.CompanyId, request.UserId, null);
                var target = await _printerPropertiesRepository.ReadByIdAsync(targetId, true);

                if (target == null)
                {
                    return await AddApPrinterAsync(request, data);
                }

                // An existing printer without the approval flag is never overwritten by an import.
                if (!target.IsBelmetoApproved)
                {
                    return new BaseResponse<ImportPrinterResponse>(false, null, "Existing printer must be AP data", null, null);
                }

                // The export's settings are taken as they are, but identity, ownership, project,
                // template link, name and the approval flag come from the stored printer. An
                // import therefore changes a printer's settings without renaming it or moving it
                // to another scope.
                var printerDto = data.Printer with
                {
                    Id = target.Id,
                    CompanyId = target.CompanyId,
                    UserId = target.UserId,
                    ProjectId = target.ProjectId,
                    OriginalApTemplateId = target.OriginalApTemplateId,
                    Name = target.Name,
                    NameOver = target.NameOver,
                    IsBelmetoApproved = target.IsBelmetoApproved
                };
                var replacement = _printerPropertiesMapper.Map(printerDto);
                // These entity fields are set from the stored printer after mapping, so the
                // replacement keeps the stored key and source values whatever the mapper produced.
                replacement.Key = target.Key;
                replacement.SourceType = target.SourceType;
                replacement.SourceProjectId = target.SourceProjectId;
                replacement.OriginalApTemplateId = target.OriginalApTemplateId;
                replacement.Type = target.Type;

                // The extruder counts are checked before anything is written, so an import refused
                // for them leaves the stored printer and its extruders as they were.
                if ((data.ExtruderPs?.Count ?? 0) > 1 || (target.ExtruderPs?.Count() ?? 0) > 1)
                {
                    return new BaseResponse<ImportPrinterResponse>(false, null, "ExtruderP data abnormal: expected at most one source and one target record", null, null);
                }

                if ((data.ExtruderCs?.Count ?? 0) > 1 || (target.ExtruderCs?.Count() ?? 0) > 1)
                {
                    return new BaseResponse<ImportPrinterResponse>(false, null, "ExtruderC data abnormal: expected at most one source and one target record", null, null);
                }

                // The printer record is written before either extruder, and each extruder step
                // runs only if the one before it succeeded.
                await _printerPropertiesRepository.ApplyChangesAsync(target, replacement);

                // The helper checks the counts again on its own. Having passed the checks above,
                // it reaches its copy or skip branch here.
                var extruderPResult = await OverwriteExtruderPsAsync(data, target);
                if (!extruderPResult.Item1)
                {
                    return new BaseResponse<ImportPrinterResponse>(false, null, extruderPResult.Item2, null, null);
                }

                var extruderCResult = await OverwriteExtruderCsAsync(data, target);
                if (!extruderCResult.Item1)
                {
                    return new BaseResponse<ImportPrinterResponse>(false, null, extruderCResult.Item2, null, null);
                }

                // Reads the stored printer again so the response shows what was written, including
                // the extruders. If that read yields nothing, the in-memory replacement is
                // returned instead.
                var updated = await _printerPropertiesRepository.ReadByIdAsync(target.GetScopedId(), true) ?? replacement;
                return new BaseResponse<ImportPrinterResponse>(true, BuildImportResponse(updated), null, null, null);
            }
            catch (JsonException jsonEx)
            {
                // Logs the parser's message to the console and gives the caller a fixed
                // description instead.
                Console.WriteLine($"Import AP printer JSON failed: {jsonEx.Message}");
                return new BaseResponse<ImportPrinterResponse>(false, null, "Invalid export data: JSON contains unexpected fields or invalid values", null, null);
            }
            catch (Exception ex)
            {
                // Any other failure, such as the ArgumentException or FileNotFoundException from
                // ReadExportDataAsync, is returned with its own message.
                return new BaseResponse<ImportPrinterResponse>(false, null, ex.Message, null, null);
            }
        }

        /// <summary>
        /// Looks for the printer in the same scope once more before adding it, and refuses if it is
        /// found.
        /// </summary>
        private async Task<BaseResponse<ImportPrinterResponse>> AddApPrinterAsync(RequestImportPrinterAp request, ExportPrinterData data)
        {
            var targetId = new ScopedId(data.Printer.Id, request.CompanyId, request.UserId, null);
            var existing = await _printerPropertiesRepository.ReadByIdAsync(targetId, true);

            if (existing != null)
            {
                return new BaseResponse<ImportPrinterResponse>(false, null, "AP printer already exists", null, null);
            }

            // The new printer keeps the Id from the export, which is what lets a later import of
            // the same file find it and take the overwrite path.
            var mapped = MapImportData(data, request.CompanyId, request.UserId, data.Printer.Id);
            await _printerPropertiesRepository.AddAsync(mapped);

            // The response is built from the graph that was just mapped, without reading it back
            // from the repository.
            return new BaseResponse<ImportPrinterResponse>(true, BuildImportResponse(mapped), null, null, null);
        }

        /// <summary>
        /// Converts a printer graph to DTO lists. A null collection becomes an empty list.
        /// </summary>
        private ImportPrinterResponse BuildImportResponse(PrinterProperties printer)
        {
            var slots = printer.Slots?.ToList() ?? new List<Slot>();
            // Slot extruder materials are gathered from every slot and deduplicated on Id,
            // company, user and project, keeping the first. For example, two slots that both list
            // a material with Id A in the same scope give one entry for A.
            var slotExtruderMaterials = slots
                .SelectMany(slot => slot.SlotExtruderMaterials ?? Array.Empty<Aura.Monolith.Domain.Entitites.SlotExtruderMaterialEntity>())
                .GroupBy(
                    sem => new { sem.Id, sem.CompanyId, sem.UserId, sem.ProjectId },
                    sem => sem,
                    (key, group) => group.First())
                .ToList();

            return new ImportPrinterResponse(
                _printerPropertiesMapper.Map(printer),
                slots.Select(_slotMapper.Map).ToList(),
                (printer.ExtruderPs ?? Array.Empty<Aura.Monolith.Domain.Entities.ExtruderP>()).Select(_extruderPMapper.Map).ToList(),
                (printer.ExtruderCs ?? Array.Empty<Aura.Monolith.Domain.Entities.ExtruderC>()).Select(_extruderCMapper.Map).ToList(),
                (printer.SettingSets ?? Array.Empty<Aura.Monolith.Domain.Entitites.SettingSet>()).Select(_settingSetMapper.Map).ToList(),
                slotExtruderMaterials.Select(_slotExtruderMaterialMapper.Map).ToList());
        }

        /// <summary>
        /// Returns (success, error message). When either the export or the stored printer has no
        /// ExtruderP, nothing is written and the result is success. For example, an export with one
        /// ExtruderP imported onto a printer with none adds nothing.
        /// </summary>
        private async Task<(bool, string?)> OverwriteExtruderPsAsync(ExportPrinterData data, PrinterProperties target)
        {
            var sourceExtrudersP = data.ExtruderPs ?? new List<ExtruderPDTO>();
            var targetExtrudersP = target.ExtruderPs?.ToList() ?? Enumerable.Empty<ExtruderP>().ToList();

            if (sourceExtrudersP.Count > 1 || targetExtrudersP.Count > 1)
            {
                return (false, "ExtruderP data abnormal: expected at most one source and one target record");
            }

            if (sourceExtrudersP.Count == 0 || targetExtrudersP.Count == 0)
            {
                return (true, null);
            }

            // The counts are at most one each here, so Single picks the only record on each side.
            var existingExtruderP = targetExtrudersP.Single();
            // The exported extruder's values are mapped onto the stored record's identity and
            // ownership, with PrinterId pointing at the target printer.
            var replacement = _extruderPMapper.Map(sourceExtrudersP.Single() with
            {
                Id = existingExtruderP.Id,
                CompanyId = existingExtruderP.CompanyId,
                UserId = existingExtruderP.UserId,
                ProjectId = existingExtruderP.ProjectId,
                PrinterId = target.Id
            });
            // Key and PrinterKey are set from the stored extruder after mapping, so the
            // replacement keeps its link to the stored printer.
            replacement.Key = existingExtruderP.Key;
            replacement.PrinterKey = existingExtruderP.PrinterKey;

            await _extruderPRepository.ApplyChangesAsync(existingExtruderP, replacement);
            return (true, null);
        }

        /// <summary>
        /// Does the same as OverwriteExtruderPsAsync for ExtruderC records: at most one on each
        /// side, nothing written when either side is empty, and stored identity and keys kept.
        /// </summary>
        private async Task<(bool, string?)> OverwriteExtruderCsAsync(ExportPrinterData data, PrinterProperties target)
        {
            var sourceExtrudersC = data.ExtruderCs ?? new List<ExtruderCDTO>();
            var targetExtrudersC = target.ExtruderCs?.ToList() ?? Enumerable.Empty<ExtruderC>().ToList();

            if (sourceExtrudersC.Count > 1 || targetExtrudersC.Count > 1)
            {
                return (false, "ExtruderC data abnormal: expected at most one source and one target record");
            }

            if (sourceExtrudersC.Count == 0 || targetExtrudersC.Count == 0)
            {
                return (true, null);
            }

            var existingExtruderC = targetExtrudersC.Single();
            var replacement = _extruderCMapper.Map(sourceExtrudersC.Single() with
            {
                Id = existingExtruderC.Id,
                CompanyId = existingExtruderC.CompanyId,
                UserId = existingExtruderC.UserId,
                ProjectId = existingExtruderC.ProjectId,
                PrinterId = target.Id
            });
            replacement.Key = existingExtruderC.Key;
            replacement.PrinterKey = existingExtruderC.PrinterKey;

            await _extruderCRepository.ApplyChangesAsync(existingExtruderC, replacement);
            return (true, null);
        }

        /// <summary>
        /// Builds a complete new printer entity graph from the export, placed in the given company
        /// and user with no project.
        /// </summary>
        private PrinterProperties MapImportData(ExportPrinterData data, Guid companyId, Guid userId, Guid printerId)
        {
            // Setting IsBelmetoApproved to true is what allows a later import to overwrite this
            // printer, since Handle refuses to overwrite a printer without the flag.
            var printerDto = data.Printer with
            {
                Id = printerId,
                CompanyId = companyId,
                UserId = userId,
                ProjectId = null,
                IsBelmetoApproved = true,
            };

            var printer = _printerPropertiesMapper.Map(printerDto);

            // Slots keep their exported Ids, which the slot extruder materials below refer to
            // through SlotId.
            var slots = new List<Slot>();
            foreach (var slot in data.Slots)
            {
                var mappedSlot = _slotMapper.Map(slot with
                {
                    CompanyId = companyId,
                    UserId = userId,
                    ProjectId = null,
                    PrinterId = printerId
                });
                slots.Add(mappedSlot);
            }

            var extrudersP = data.ExtruderPs.Select(dto => _extruderPMapper.Map(dto with
            {
                CompanyId = companyId,
                UserId = userId,
                ProjectId = null,
                PrinterId = printerId
            })).ToList();

            var extrudersC = data.ExtruderCs.Select(dto => _extruderCMapper.Map(dto with
            {
                CompanyId = companyId,
                UserId = userId,
                ProjectId = null,
                PrinterId = printerId
            })).ToList();

            // Maps each slot Id to that slot's Key. Two slots with the same Id make ToDictionary
            // throw, and Handle turns that into a failed response.
            var slotKeyLookup = slots.ToDictionary(s => s.Id, s => s.Key);
            // Each material is placed in the import scope and given the Key of the slot it names.
            // A SlotId that matches none of the imported slots gets the Key 0.
            var slotExtruderMaterialLookup = data.SlotExtruderMaterials
                .Select(dto => new Aura.Monolith.Domain.Entitites.SlotExtruderMaterialEntity(
                    dto.Id,
                    companyId,
                    userId,
                    null,
                    dto.SlotId,
                    printerId,
                    slotKeyLookup.TryGetValue(dto.SlotId, out var sk) ? sk : 0,
                    dto.CompositeId,
                    dto.ExtruderCId,
                    dto.ExtruderPId,
                    dto.PlasticId))
                .ToList();

            // Grouping by SlotId before ToDictionary gives one list per slot, so duplicate SlotIds
            // cannot collide here.
            var semsBySlotId = slotExtruderMaterialLookup
                .GroupBy(s => s.SlotId)
                .ToDictionary(g => g.Key, g => g.ToList());

            // Materials are reachable only through their slot. A material whose SlotId matches no
            // slot is attached to nothing.
            foreach (var slot in slots)
            {
                if (semsBySlotId.TryGetValue(slot.Id, out var sems))
                {
                    slot.SlotExtruderMaterials = sems;
                }
            }

            // Setting sets keep their exported Ids and the Ids of the materials they refer to, and
            // take the import's company, user and printer.
            var settingSets = data.SettingSets.Select(dto => new Aura.Monolith.Domain.Entitites.SettingSet(
                dto.Id,
                0,
                companyId,
                printerId,
                dto.ProfileId,
                dto.ProfileGroupId,
                dto.Inset0SemId,
                dto.InsetXPSemId,
                dto.InfillPSolidSemId,
                dto.InfillPCellularSemId,
                dto.SupportSemId,
                dto.SupportInterfaceSemId,
                dto.BrimSemId,
                dto.SkirtSemId,
                dto.InsetXFSemId,
                dto.InfillFSemId,
                userId,
                null)).ToList();

            // All the child collections are attached last, after every mapping above has finished.
            printer.Slots = slots;
            printer.ExtruderPs = extrudersP;
            printer.ExtruderCs = extrudersC;
            printer.SettingSets = settingSets;

            return printer;
        }

        /// <summary>
        /// Reads the whole file as text and matches JSON property names without regard to case.
        /// </summary>
        private static async Task<ExportPrinterData?> ReadExportDataAsync(string filePath, CancellationToken cancellationToken)
        {
            // A blank path is rejected before the file system is touched.
            if (string.IsNullOrWhiteSpace(filePath))
            {
                throw new ArgumentException("FilePath must be provided", nameof(filePath));
            }

            if (!File.Exists(filePath))
            {
                throw new FileNotFoundException("File not found", filePath);
            }

            var json = await File.ReadAllTextAsync(filePath, cancellationToken);
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };
            return JsonSerializer.Deserialize<ExportPrinterData>(json, options);
        }
    }
}
