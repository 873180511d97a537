/*
 * Builds a migrated copy of imported project settings for a 3MF import. Printer and profile lists
 * are mapped through per-item migrations keyed on the exported version. The three typed profile
 * lists are mapped through default-filling steps that share one ProfileLimits instance. A null
 * list stays null, and every other collection is carried into the new settings object unchanged.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Engine.ThreeMF;
using Aura.Models.DTO;
using Aura.Models.DTO.Project;
using Aura.Models.DTO.Settings;
using Aura.Models.DTO.Settings.TypedProfiles;
using Aura.Models.Limits;
using Aura.Monolith.API.Contract.Requests.Project;
using Aura.Monolith.API.Contract.Responses.Project;
using MediatR;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using System.Buffers;
using System.IO.Compression;
using System.Linq;
using System.Text.Json;

namespace Aura.Monolith.Domain.Handlers.Project;

public partial class Import3MFHandler : IRequestHandler<Import3MFRequest, BaseResponse<OpenProjectResponse>>
{
    /// <summary>
    /// Applies version-based migration rules based on the exported version
    /// </summary>
    /// <param name="settings">The project settings to migrate</param>
    /// <param name="exportedVersion">The version from the exported 3MF file</param>
    /// <param name="currentVersion">The current application version</param>
    /// <returns>The migrated project settings</returns>
    private ProjectSettingsDTO ApplyVersionBasedMigration(ProjectSettingsDTO settings, int exportedVersion, int currentVersion)
    {
        _logger.LogDebug("Applying version-based migration from version {ExportedVersion} to {CurrentVersion}",
            exportedVersion, currentVersion);

        // Apply migration to each collection based on version
        var migratedPrinters = settings.Printers?.Select(printer => ApplyPrinterVersionMigration(printer, exportedVersion)).ToList()
            ?? settings.Printers;

        // Each non-null list is rebuilt with ToList, so the result holds a new list object; the ??
        // fallback is reached only when the source list is null, and it yields null again.
        var migratedProfiles = settings.Profiles?.Select(profile => ApplyProfileVersionMigration(profile, exportedVersion)).ToList()
            ?? settings.Profiles;

        // Apply migration to typed profiles
        var limits = new ProfileLimits();
        // One ProfileLimits instance serves all three typed-profile passes, and these passes take
        // no version argument.
        var migratedSpeedyProfiles = settings.SpeedyProfiles?.Select(profile => ApplyReplaceFiberPlasticSolidDefaults(profile, limits)).ToList()
            ?? settings.SpeedyProfiles;

        // Reinforced and fortified profiles go through the same extrusion-compensation step, while
        // speedy profiles get a different step.
        var migratedReinForcedProfiles = settings.ReinForcedProfiles?.Select(profile => ApplyExtrusionCompensationDefaults(profile, limits)).ToList()
            ?? settings.ReinForcedProfiles;

        var migratedFortifiedProfiles = settings.FortifiedProfiles?.Select(profile => ApplyExtrusionCompensationDefaults(profile, limits)).ToList()
            ?? settings.FortifiedProfiles;

        // A new settings record is returned and the input is not altered; collections that are not
        // migrated are passed by reference, so the result shares them with the input.
        return new ProjectSettingsDTO(
            Plastics: settings.Plastics,
            Composites: settings.Composites,
            ExtruderPs: settings.ExtruderPs,
            ExtruderCs: settings.ExtruderCs,
            Slots: settings.Slots,
            Printers: migratedPrinters,
            Profiles: migratedProfiles,
            ProfileMaterials: settings.ProfileMaterials,
            ProfileGroups: settings.ProfileGroups,
            SettingSets: settings.SettingSets,
            SlotExtruderMaterials: settings.SlotExtruderMaterials,
            SpeedyProfiles: migratedSpeedyProfiles,
            ReinForcedProfiles: migratedReinForcedProfiles,
            FortifiedProfiles: migratedFortifiedProfiles
        );
    }
}
