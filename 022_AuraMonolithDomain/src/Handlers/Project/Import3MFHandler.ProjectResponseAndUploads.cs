/*
 * Turns the results of a 3MF import into an OpenProjectResponse and stores the imported part and
 * mask geometry in file storage. RebindProjectSettingsScope re-scopes imported settings records to
 * the target company and project. BuildProjectDataDTO maps parts together with their masks and
 * layup rules, carrying marker data and print pauses over from the original project data.
 * ResolveProjectDataSettingSet uses the id maps in a SettingsRestoreResult and reads
 * project.SettingSets, so it can match only sets already attached to the project. The upload
 * methods share the handler's _fileService, _logger and CancellationToken.
 */
using MediatR;
using Microsoft.Extensions.Logging;
using Aura.Monolith.API.Contract.Requests.Project;
using Aura.Monolith.API.Contract.Responses.Project;
using Aura.Models.Entities.Project;
using Aura.Models.Entities;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Util.Services.Files;
using Aura.Models.Mappers;
using Aura.Monolith.Domain.Entities;
using System.IO.Compression;
using Aura.Engine.ThreeMF;
using System.Buffers;
using System.Text;
using Aura.Monolith.Domain.Entitites;
using Microsoft.EntityFrameworkCore;
using Aura.Models.DTO.Project;
using Aura.Models.DTO.Settings;
using Aura.Models.DTO.Settings.TypedProfiles;

namespace Aura.Monolith.Domain.Handlers.Project
{
    /// <summary>
    /// Handler for importing a 3MF file into an existing project.
    /// </summary>
    public partial class Import3MFHandler : IRequestHandler<Import3MFRequest, BaseResponse<OpenProjectResponse>>
    {
        /// <summary>
        /// Null settings are replaced with empty lists, so the response always carries a settings
        /// object, while projectData may still be null; stored UTC timestamps are converted to
        /// local time and missing paths or thumbnails become empty strings.
        /// </summary>
        private OpenProjectResponse BuildOpenProjectResponse(
            Entities.Project project,
            ProjectSettingsDTO? projectSettings,
            ProjectDataDTO? projectData
        )
        {
            projectSettings ??= CreateEmptyProjectSettings();
            return new OpenProjectResponse(
                project.Id,
                project.UserId,
                project.CompanyId,
                project.Name,
                project.CreationDateTime.ToLocalTime(),
                project.LastUpdateDateTime?.ToLocalTime(),
                projectSettings,
                projectData,
                project.SlicingResultPath ?? string.Empty,
                project.Thumbnail56 ?? string.Empty,
                project.Thumbnail80 ?? string.Empty,
                project.Thumbnail256 ?? string.Empty,
                project.PrintMode,
                0
            );
        }

        /// <summary>
        /// Fourteen empty lists, passed in the same constructor order that
        /// RebindProjectSettingsScope uses.
        /// </summary>
        private static ProjectSettingsDTO CreateEmptyProjectSettings()
        {
            return new ProjectSettingsDTO(
                new List<PlasticDTO>(),
                new List<CompositeDTO>(),
                new List<ExtruderPDTO>(),
                new List<ExtruderCDTO>(),
                new List<SlotDTO>(),
                new List<PrinterDTO>(),
                new List<ProfileDTO>(),
                new List<ProfileMaterialDTO>(),
                new List<ProfileGroupDTO>(),
                new List<SettingSetDTO>(),
                new List<SlotExtruderMaterialEntityDTO>(),
                new List<SpeedyProfileDTO>(),
                new List<ReinForcedProfileDTO>(),
                new List<FortifiedProfileDTO>()
            );
        }

        /// <summary>
        /// Builds a new settings object from copies made with record `with` expressions, so the
        /// input lists are left unchanged; a null collection becomes an empty list. Most record
        /// kinds get companyId and projectId with UserId cleared, for example a plastic (CompanyId
        /// A, UserId U, ProjectId P) becomes (companyId, null, projectId).
        /// </summary>
        private static ProjectSettingsDTO RebindProjectSettingsScope(
            ProjectSettingsDTO settings,
            Guid companyId,
            Guid userId,
            Guid projectId)
        {
            var plastics = (settings.Plastics ?? Enumerable.Empty<PlasticDTO>())
                .Select(x => x with { CompanyId = companyId, UserId = null, ProjectId = projectId })
                .ToList();

            var composites = (settings.Composites ?? Enumerable.Empty<CompositeDTO>())
                .Select(x => x with { CompanyId = companyId, UserId = null, ProjectId = projectId })
                .ToList();

            var extruderPs = (settings.ExtruderPs ?? Enumerable.Empty<ExtruderPDTO>())
                .Select(x => x with { CompanyId = companyId, UserId = null, ProjectId = projectId })
                .ToList();

            var extruderCs = (settings.ExtruderCs ?? Enumerable.Empty<ExtruderCDTO>())
                .Select(x => x with { CompanyId = companyId, UserId = null, ProjectId = projectId })
                .ToList();

            var slots = (settings.Slots ?? Enumerable.Empty<SlotDTO>())
                .Select(x => x with { CompanyId = companyId, UserId = null, ProjectId = projectId })
                .ToList();

            // Printers are the one kind that keeps an owner, and they receive the supplied userId
            // rather than null.
            var printers = (settings.Printers ?? Enumerable.Empty<PrinterDTO>())
                .Select(x => x with { CompanyId = companyId, UserId = userId, ProjectId = projectId })
                .ToList();

            var profiles = (settings.Profiles ?? Enumerable.Empty<ProfileDTO>())
                .Select(x => x with { CompanyId = companyId, UserId = null, ProjectId = projectId })
                .ToList();

            var profileMaterials = (settings.ProfileMaterials ?? Enumerable.Empty<ProfileMaterialDTO>())
                .Select(x => x with { CompanyId = companyId, UserId = null, ProjectId = projectId })
                .ToList();

            var profileGroups = (settings.ProfileGroups ?? Enumerable.Empty<ProfileGroupDTO>())
                .Select(x => x with { CompanyId = companyId, UserId = null, ProjectId = projectId })
                .ToList();

            // Setting sets keep whatever UserId they already had; only company and project are
            // replaced.
            var settingSets = (settings.SettingSets ?? Enumerable.Empty<SettingSetDTO>())
                .Select(x => x with { CompanyId = companyId, ProjectId = projectId })
                .ToList();

            var slotExtruderMaterials = (settings.SlotExtruderMaterials ?? Enumerable.Empty<SlotExtruderMaterialEntityDTO>())
                .Select(x => x with { CompanyId = companyId, UserId = null, ProjectId = projectId })
                .ToList();

            var speedyProfiles = (settings.SpeedyProfiles ?? Enumerable.Empty<SpeedyProfileDTO>())
                .Select(x => x with { CompanyId = companyId, UserId = null, ProjectId = projectId })
                .ToList();

            var reinforcedProfiles = (settings.ReinForcedProfiles ?? Enumerable.Empty<ReinForcedProfileDTO>())
                .Select(x => x with { CompanyId = companyId, UserId = null, ProjectId = projectId })
                .ToList();

            var fortifiedProfiles = (settings.FortifiedProfiles ?? Enumerable.Empty<FortifiedProfileDTO>())
                .Select(x => x with { CompanyId = companyId, UserId = null, ProjectId = projectId })
                .ToList();

            return new ProjectSettingsDTO(
                plastics,
                composites,
                extruderPs,
                extruderCs,
                slots,
                printers,
                profiles,
                profileMaterials,
                profileGroups,
                settingSets,
                slotExtruderMaterials,
                speedyProfiles,
                reinforcedProfiles,
                fortifiedProfiles
            );
        }

        /// <summary>
        /// Each part's mask parts and layup rules are found by scanning the full lists for a
        /// matching PartId, so the cost grows with parts times masks plus rules.
        /// </summary>
        private ProjectDataDTO BuildProjectDataDTO(
            List<Part> parts,
            List<MaskPart> maskParts,
            List<LayupRule> layupRules,
            List<SlotExtruderMaterialDTO> slotExtruderMaterials,
            SettingsSetDTO settingsSet,
            ProjectDataDTO? originalProjectData = null)
        {
            // GroupBy before ToDictionary keeps the first entry when the original data repeats a
            // part id, which would otherwise make ToDictionary throw; a null MarkerDatas is stored
            // as an empty list.
            var markerDatasByPartId = (originalProjectData?.Parts ?? new List<PartDTO>())
                .GroupBy(part => part.Id)
                .ToDictionary(
                    group => group.Key,
                    group => group.First().MarkerDatas ?? new List<PartMarkerDataDTO>());

            return new ProjectDataDTO(
                parts.Select(part =>
                {
                    var partMaskParts = maskParts.Where(m => m.PartId == part.Id).ToList();
                    var rules = layupRules.Where(l => l.PartId == part.Id).ToList();
                    var mapped = _partMapper.Map(part, rules, partMaskParts);
                    // Parts with no id match in the original data get an empty list rather than
                    // whatever the mapper produced.
                    var markerDatas = markerDatasByPartId.TryGetValue(part.Id, out var preservedMarkerDatas)
                        ? preservedMarkerDatas
                        : new List<PartMarkerDataDTO>();
                    // The preserved marker data replaces the mapped value on a copy of the DTO.
                    return mapped with { MarkerDatas = markerDatas };
                }).ToList(),
                slotExtruderMaterials,
                settingsSet
            )
            {
                // Print pauses come only from the original project data, and are empty when there
                // is none.
                PrintPauses = originalProjectData?.PrintPauses ?? Array.Empty<ProjectPrintPauseDTO>()
            };
        }

        /// <summary>
        /// Picks the settings set in four steps: the original set's id translated through
        /// SettingSetIdMap; then the first project set whose PrinterId equals the original printer
        /// id translated through PrinterIdMap; then the first project set; then a new set. For
        /// example, original set X mapped to Y is returned when the project holds Y; if Y is
        /// absent, the printer step runs.
        /// </summary>
        private SettingsSet ResolveProjectDataSettingSet(
            Entities.Project project,
            ProjectDataDTO? originalProjectData,
            SettingsRestoreResult restoreResult)
        {
            if (originalProjectData?.SettingsSet?.Id is Guid originalSettingsSetId
                && restoreResult.SettingSetIdMap.TryGetValue(originalSettingsSetId, out var mappedSettingsSetId))
            {
                var mappedSettingsSet = project.SettingSets.FirstOrDefault(settingSet => settingSet.Id == mappedSettingsSetId);
                if (mappedSettingsSet != null)
                {
                    return Entitites.SettingSet.Map(mappedSettingsSet);
                }
            }

            if (originalProjectData?.SettingsSet?.PrinterId is Guid originalPrinterId
                && restoreResult.PrinterIdMap.TryGetValue(originalPrinterId, out var mappedPrinterId))
            {
                var mappedSettingsSet = project.SettingSets.FirstOrDefault(settingSet => settingSet.PrinterId == mappedPrinterId);
                if (mappedSettingsSet != null)
                {
                    return Entitites.SettingSet.Map(mappedSettingsSet);
                }
            }

            var fallbackSettingsSet = project.SettingSets.FirstOrDefault();
            if (fallbackSettingsSet != null)
            {
                return Entitites.SettingSet.Map(fallbackSettingsSet);
            }

            // Last resort when the project has no settings sets: a fresh id with every other field
            // null, not added to the project here.
            return new SettingsSet(
                Guid.NewGuid(),
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null);
        }

        /// <summary>
        /// Writes the part's STL text to "{prefix}/{partId}/part.STL" and, only after a successful
        /// write, replaces part.Model with that path.
        /// </summary>
        private async Task UploadPartModelAsync(string prefix, Aura.Models.Entities.Project.Part part)
        {
            try
            {
                var partFileName = $"{prefix}/{part.Id}/part.STL";
                // Convert ASCII STL to STL stream
                var bytes = Encoding.ASCII.GetBytes(part.Model);
                // GetBytes throws on a null Model, and the catch below logs that case.
                if (bytes != null)
                {
                    using var stlStream = new MemoryStream(bytes);
                    await _fileService.WriteToAsync(partFileName, stlStream, CancellationToken);
                    _logger.LogDebug("Uploaded part model {PartId} to {Path}", part.Id, partFileName);
                    // Because this follows the write, a failed upload leaves part.Model holding
                    // the STL text.
                    part.Model = partFileName;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so the caller continues without knowing the
                // upload failed.
                _logger.LogWarning(ex, "Failed to upload part {PartId} to storage", part.Id);
            }
        }

        /// <summary>
        /// Writes the mask's STL text to "{prefix}/{maskId}/mask.STL" with the same ASCII encoding
        /// and catch-and-log handling as part uploads; maskPart.Model is not reassigned here.
        /// </summary>
        private async Task UploadMaskPartModelAsync(string prefix, Aura.Models.Entities.Project.MaskPart maskPart)
        {
            try
            {
                var maskFileName = $"{prefix}/{maskPart.Id}/mask.STL";
                var bytes = Encoding.ASCII.GetBytes(maskPart.Model);
                if (bytes != null)
                {
                    using var stlStream = new MemoryStream(bytes);
                    await _fileService.WriteToAsync(maskFileName, stlStream, CancellationToken);
                    _logger.LogDebug("Uploaded mask model {MaskPartId} to {Path}", maskPart.Id, maskFileName);
                }
            }
            catch (Exception ex)
            {
                // As with parts, the failure is only logged and the import goes on.
                _logger.LogWarning(ex, "Failed to upload mask {MaskPartId} to storage", maskPart.Id);
            }
        }
    }
}
