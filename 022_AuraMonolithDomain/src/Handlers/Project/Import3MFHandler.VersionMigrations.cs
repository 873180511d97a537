/*
 * Backfills defaults into project settings read from a 3MF import, so that values an older
 * exporter left out, or stored as zero or at a legacy minimum, come back as usable numbers.
 * Printers, profiles and composite extruders each pass through a migration method that takes the
 * exported version number and returns a new record built with `with`; version-gated steps run
 * first and version-independent defaulting runs last. Gap fill defaults are decided from the raw
 * settings JSON instead, because only the JSON shows whether a property was absent. Defaults come
 * from fresh `ProfileLimits` or `PrinterLimits` instances, and the small JSON node helpers copy,
 * add or clamp single properties in a profile object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.DTO.Project;
using Aura.Models.DTO.Settings;
using Aura.Models.DTO.Settings.TypedProfiles;
using Aura.Models.Entities.Project;
using Aura.Models.Limits;
using Aura.Monolith.API.Contract.Requests.Project;
using Aura.Monolith.API.Contract.Responses.Project;
using Aura2.SettingsDB.Enums;
using Microsoft.Extensions.Logging;
using MediatR;
using System.Text.Json;
using System.Text.Json.Nodes;
using Aura.Monolith.Domain.Mappers;

namespace Aura.Monolith.Domain.Handlers.Project
{
    public partial class Import3MFHandler : IRequestHandler<Import3MFRequest, BaseResponse<OpenProjectResponse>>
    {
        /// <summary>
        /// Returns a copy in which a compensation ratio of exactly 0 is read as missing and
        /// replaced by the limit's DefaultValue; any other value, negative included, is kept. For
        /// example, a plastic ratio of 0 takes the default, while a fiber ratio of 1.05 passes
        /// through as 1.05.
        /// </summary>
        private static FortifiedProfileDTO ApplyExtrusionCompensationDefaults(FortifiedProfileDTO profile, ProfileLimits limits)
        {
            return profile with
            {
                PlasticExtrusionCompensationRatio =
                    profile.PlasticExtrusionCompensationRatio == 0
                        ? limits.PlasticExtrusionCompensationRatio.DefaultValue
                        : profile.PlasticExtrusionCompensationRatio,
                FiberExtrusionCompensationRatio =
                    profile.FiberExtrusionCompensationRatio == 0
                        ? limits.FiberExtrusionCompensationRatio.DefaultValue
                        : profile.FiberExtrusionCompensationRatio
            };
        }

        /// <summary>
        /// Decides gap fill defaults from the raw JSON rather than the deserialized DTO, since a
        /// deserialized false or 0 looks the same whether the exporter wrote it or left it out.
        /// JSON profiles are matched to `settings.Profiles` by position, and a property gets its
        /// default only when its key is absent from the matching JSON object.
        /// </summary>
        private Aura.Models.DTO.Project.ProjectSettingsDTO ApplyMissingGapFillDefaults(
            Models.DTO.Project.ProjectSettingsDTO settings,
            string projectSettingsJson)
        {
            // Only JsonException is caught, and in that case the settings come back exactly as
            // passed in; any other exception propagates to the caller.
            try
            {
                using var doc = System.Text.Json.JsonDocument.Parse(projectSettingsJson);
                // The root key "profiles" is matched without regard to case. A root that is not an
                // object, or that has no such key, returns the settings object unchanged.
                if (!TryGetPropertyIgnoreCase(doc.RootElement, "profiles", out var profilesElement))
                    return settings;
                if (profilesElement.ValueKind != System.Text.Json.JsonValueKind.Array)
                    return settings;

                // When Profiles is null this becomes an empty list, so the loop stops at its first
                // element and the rebuilt settings carry an empty Profiles list in place of null.
                var profiles = settings.Profiles?.ToList() ?? new List<ProfileDTO>();
                var limits = new Models.Limits.ProfileLimits();
                var adjustedCount = 0;
                var profileIndex = 0;

                // Pairing is by index: JSON element 0 goes with profile 0, and so on. Extra JSON
                // elements are ignored through the break, and DTO profiles beyond the JSON array's
                // length are not touched.
                foreach (var profileElement in profilesElement.EnumerateArray())
                {
                    if (profileIndex >= profiles.Count) break;
                    var profile = profiles[profileIndex++];
                    // The index is advanced before this check, so a JSON element that is not an
                    // object still uses up its DTO slot and the later pairs stay aligned.
                    if (profileElement.ValueKind != System.Text.Json.JsonValueKind.Object) continue;

                    var changed = false;
                    // Each of the five properties is checked on its own, so a profile that already
                    // has some gap fill keys receives defaults only for the ones missing. A key
                    // that is present with any value, null included, counts as present.
                    if (!HasPropertyIgnoreCase(profileElement, nameof(ProfileDTO.GapFillEnabled)))
                    {
                        profile.GapFillEnabled = limits.GapFillEnabled.DefaultValue;
                        changed = true;
                    }
                    if (!HasPropertyIgnoreCase(profileElement, nameof(ProfileDTO.GapFillFlowRatio)))
                    {
                        profile.GapFillFlowRatio = limits.GapFillFlowRatio.DefaultValue;
                        changed = true;
                    }
                    if (!HasPropertyIgnoreCase(profileElement, nameof(ProfileDTO.GapFillWidthTransitionTolerance)))
                    {
                        profile.GapFillWidthTransitionTolerance = limits.GapFillWidthTransitionTolerance.DefaultValue;
                        changed = true;
                    }
                    if (!HasPropertyIgnoreCase(profileElement, nameof(ProfileDTO.GapFillMinLength)))
                    {
                        profile.GapFillMinLength = limits.GapFillMinLength.DefaultValue;
                        changed = true;
                    }
                    if (!HasPropertyIgnoreCase(profileElement, nameof(ProfileDTO.GapFillSpeed)))
                    {
                        profile.GapFillSpeed = limits.GapFillSpeed.DefaultValue;
                        changed = true;
                    }

                    // The count is of profiles that got at least one default, not of fields; a
                    // profile missing all five adds 1.
                    if (changed)
                        adjustedCount++;
                }

                if (adjustedCount > 0)
                    _logger.LogDebug("Applied missing Gap Infill defaults to {ProfileCount} profiles imported from 3MF", adjustedCount);

                // A new settings object is built even when nothing changed. Every member except
                // Profiles is passed through from the input.
                return new Models.DTO.Project.ProjectSettingsDTO(
                    settings.Plastics,
                    Composites: settings.Composites,
                    ExtruderPs: settings.ExtruderPs,
                    ExtruderCs: settings.ExtruderCs,
                    Slots: settings.Slots,
                    Printers: settings.Printers,
                    Profiles: profiles,
                    ProfileMaterials: settings.ProfileMaterials,
                    ProfileGroups: settings.ProfileGroups,
                    SettingSets: settings.SettingSets,
                    SlotExtruderMaterials: settings.SlotExtruderMaterials,
                    SpeedyProfiles: settings.SpeedyProfiles,
                    ReinForcedProfiles: settings.ReinForcedProfiles,
                    FortifiedProfiles: settings.FortifiedProfiles);
            }
            catch (System.Text.Json.JsonException ex)
            {
                _logger.LogWarning(ex, "Failed to inspect 3MF profile JSON for missing Gap Infill fields");
                return settings;
            }
        }

        /// <summary>
        /// Presence test only; the matched value is discarded.
        /// </summary>
        private static bool HasPropertyIgnoreCase(System.Text.Json.JsonElement element, string propertyName)
        {
            return TryGetPropertyIgnoreCase(element, propertyName, out _);
        }

        /// <summary>
        /// Scans the properties in document order and returns the first whose name matches ignoring
        /// case, so of "GapFillSpeed" and "gapfillspeed" in one object the earlier one wins. A
        /// non-object element gives false with a default JsonElement. This scan is needed because
        /// JsonElement.TryGetProperty compares names with case.
        /// </summary>
        private static bool TryGetPropertyIgnoreCase(
            System.Text.Json.JsonElement element,
            string propertyName,
            out System.Text.Json.JsonElement value)
        {
            if (element.ValueKind == System.Text.Json.JsonValueKind.Object)
            {
                foreach (var property in element.EnumerateObject())
                {
                    if (string.Equals(property.Name, propertyName, StringComparison.OrdinalIgnoreCase))
                    {
                        value = property.Value;
                        return true;
                    }
                }
            }

            value = default;
            return false;
        }

        /// <summary>
        /// Every acceleration at or below its limit's Min is replaced by the limit's DefaultValue,
        /// whatever the exported version; exportedVersion appears only in the log message.
        /// </summary>
        private Aura.Models.DTO.Settings.PrinterDTO ApplyPrinterVersionMigration(
            Models.DTO.Settings.PrinterDTO printer, int exportedVersion)
      {
        // The test is strictly greater than Min. With a hypothetical Min of 100, a stored 100
        // becomes DefaultValue while 101 is kept.
        int DefaultIfLegacyMinimum(int value, Models.Limits.ValueInfoLimit<int> limit) =>
            value > limit.Min ? value : limit.DefaultValue;

        var printerLimits = new Models.Limits.PrinterLimits();
        var migrated = printer with
        {
            Inset0Acceleration = DefaultIfLegacyMinimum(printer.Inset0Acceleration, printerLimits.Inset0Acceleration),
            OverhangSolidInfillAcceleration = DefaultIfLegacyMinimum(printer.OverhangSolidInfillAcceleration, printerLimits.OverhangSolidInfillAcceleration),
            InsetXPAcceleration = DefaultIfLegacyMinimum(printer.InsetXPAcceleration, printerLimits.InsetXPAcceleration),
            SolidInfillAcceleration = DefaultIfLegacyMinimum(printer.SolidInfillAcceleration, printerLimits.SolidInfillAcceleration),
            TopMostSolidInfillAcceleration = DefaultIfLegacyMinimum(printer.TopMostSolidInfillAcceleration, printerLimits.TopMostSolidInfillAcceleration),
            TopIntermediateSolidInfillAcceleration = DefaultIfLegacyMinimum(printer.TopIntermediateSolidInfillAcceleration, printerLimits.TopIntermediateSolidInfillAcceleration),
            BottomIntermediateSolidInfillAcceleration = DefaultIfLegacyMinimum(printer.BottomIntermediateSolidInfillAcceleration, printerLimits.BottomIntermediateSolidInfillAcceleration),
            BottomMostSolidInfillAcceleration = DefaultIfLegacyMinimum(printer.BottomMostSolidInfillAcceleration, printerLimits.BottomMostSolidInfillAcceleration),
            BridgeSolidInfillAcceleration = DefaultIfLegacyMinimum(printer.BridgeSolidInfillAcceleration, printerLimits.BridgeSolidInfillAcceleration),
            BottomSolidInfillAcceleration = DefaultIfLegacyMinimum(printer.BottomSolidInfillAcceleration, printerLimits.BottomSolidInfillAcceleration),
            CellularInfillAcceleration = DefaultIfLegacyMinimum(printer.CellularInfillAcceleration, printerLimits.CellularInfillAcceleration),
            InsetXFAcceleration = DefaultIfLegacyMinimum(printer.InsetXFAcceleration, printerLimits.InsetXFAcceleration),
            FiberInfillAcceleration = DefaultIfLegacyMinimum(printer.FiberInfillAcceleration, printerLimits.FiberInfillAcceleration),
            WipeTowerAcceleration = DefaultIfLegacyMinimum(printer.WipeTowerAcceleration, printerLimits.WipeTowerAcceleration),
            FiberPreparationAcceleration = DefaultIfLegacyMinimum(printer.FiberPreparationAcceleration, printerLimits.FiberPreparationAcceleration),
            SkirtAcceleration = DefaultIfLegacyMinimum(printer.SkirtAcceleration, printerLimits.SkirtAcceleration),
            BrimAcceleration = DefaultIfLegacyMinimum(printer.BrimAcceleration, printerLimits.BrimAcceleration),
            SupportIslandAcceleration = DefaultIfLegacyMinimum(printer.SupportIslandAcceleration, printerLimits.SupportIslandAcceleration),
            SupportIslandInterfaceAcceleration = DefaultIfLegacyMinimum(printer.SupportIslandInterfaceAcceleration, printerLimits.SupportIslandInterfaceAcceleration),
            RegularAcceleration = DefaultIfLegacyMinimum(printer.RegularAcceleration, printerLimits.RegularAcceleration)
        };

        // Only SkirtAcceleration is compared, so the debug line is written when that field was
        // replaced; replacements of the other accelerations alone leave no log entry.
        if (migrated.SkirtAcceleration != printer.SkirtAcceleration)
            _logger.LogDebug("Applied printer acceleration defaults for version {ExportedVersion}, printer {PrinterId}", exportedVersion, printer.Id);

        return migrated;
    }

    /// <summary>
    /// Version-gated steps run in ascending order and accumulate, so a version 18 file passes
    /// through the 19, 27, 29 and 30 steps in turn. The supplemental defaulting after them runs for
    /// every version.
    /// </summary>
    private Aura.Models.DTO.Settings.ProfileDTO ApplyProfileVersionMigration(Models.DTO.Settings.ProfileDTO profile, int exportedVersion)
    {
       _logger.LogDebug("Applying profile migration for version {ExportedVersion}, profile {ProfileId}, name {ProfileName}",
           exportedVersion, profile.Id, profile.Name);

        // Both helpers treat exactly 0 as missing, so a profile can never come out of this method
        // holding 0 in a field routed through them.
        double DefaultIfMissing(double value, Models.Limits.ValueInfoLimit<double> limit) =>
            value == 0 ? limit.DefaultValue : value;
        int DefaultIntIfMissing(int value, Models.Limits.ValueInfoLimit<int> limit) =>
            value == 0 ? limit.DefaultValue : value;

        var profileLimits = new Models.Limits.ProfileLimits();
        var migrated = profile;
        // Keeps an existing WipeTowerPrintSpeed and uses 70 only when it is null.
        if (exportedVersion < 19)
        {
            migrated = migrated with { WipeTowerPrintSpeed = migrated.WipeTowerPrintSpeed ?? 70 };
            _logger.LogDebug("Applied Migration19 defaults: WipeTowerPrintSpeed={0}", migrated.WipeTowerPrintSpeed);
        }
        // Unlike the step before, this overwrites both angle steps with 45 whatever values the
        // profile held.
        if (exportedVersion < 27)
        {
            migrated = migrated with
            {
                TopIntermediateSkinInfillAngleStep = 45,
                BottomSkinInfillAngleStep = 45
            };
            _logger.LogDebug("Applied Migration27 defaults: TopIntermediateSkinInfillAngleStep={0}, BottomSkinInfillAngleStep={1}",
                migrated.TopIntermediateSkinInfillAngleStep, migrated.BottomSkinInfillAngleStep);
        }
        // The four numeric micro-infill fields take a fallback when they are not positive;
        // InfillPMicroSpeed of 0 or -5 both become 100. The fill pattern and the
        // extend-into-perimeter ratio are assigned their current values and keep them.
        if (exportedVersion < 29)
        {
            migrated = migrated with
            {
                InfillPMicroFillPattern = migrated.InfillPMicroFillPattern,
                InfillPMicroExtrusionMultP = migrated.InfillPMicroExtrusionMultP > 0 ? migrated.InfillPMicroExtrusionMultP : 1.0,
                InfillPMicroEWMM = migrated.InfillPMicroEWMM > 0 ? migrated.InfillPMicroEWMM : 0.4,
                InfillPMicroSpeed = migrated.InfillPMicroSpeed > 0 ? migrated.InfillPMicroSpeed : 100,
                InfillPMicroFillAngle = migrated.InfillPMicroFillAngle > 0 ? migrated.InfillPMicroFillAngle : 45,
                InfillPMicroInfillExtendIntoPerimeterRatio = migrated.InfillPMicroInfillExtendIntoPerimeterRatio
            };
            _logger.LogDebug("Applied Migration29 defaults: InfillPMicroFillPattern={0}, InfillPMicroSpeed={1}, InfillPMicroEWMM={2}",
                migrated.InfillPMicroFillPattern,
                migrated.InfillPMicroSpeed,
                migrated.InfillPMicroEWMM);
        }
        // For files older than version 30 the angle step is carried over as it is and recorded in
        // the log.
        if (exportedVersion < 30)
        {
            migrated = migrated with { InfillPMicroFillAngleStep = migrated.InfillPMicroFillAngleStep };
            _logger.LogDebug("Applied Migration30 defaults: InfillPMicroFillAngleStep={0}", migrated.InfillPMicroFillAngleStep);
        }

        // Base numeric fields equal to 0 take their limit default. Each nullable "Over" field
        // keeps its own value when non-null; otherwise it takes the base value, run through the
        // same default rule where the base is numeric. For example, with Percent10OverhangSpeed 0
        // and Percent10OverhangSpeedOver null, both end up as the limit default, while an Over of
        // 40 stays 40. Boolean and slowdown height or speed fields are copied, and their Over
        // fields fall back to the copied base. ProfileEnable is always set to the limit default,
        // replacing whatever was imported.
        var supplemental = migrated with
        {
            OverhangExtrusionMultP = DefaultIfMissing(migrated.OverhangExtrusionMultP, profileLimits.OverhangExtrusionMultP),
            OverhangEWCoeff = DefaultIfMissing(migrated.OverhangEWCoeff, profileLimits.OverhangEWCoeff),
            OverhangEWMM = DefaultIfMissing(migrated.OverhangEWMM, profileLimits.OverhangEWMM),
            OverhangSpeed = DefaultIntIfMissing(migrated.OverhangSpeed, profileLimits.OverhangSpeed),
            Percent10OverhangSpeed = DefaultIntIfMissing(migrated.Percent10OverhangSpeed, profileLimits.Percent10OverhangSpeed),
            Percent25OverhangSpeed = DefaultIntIfMissing(migrated.Percent25OverhangSpeed, profileLimits.Percent25OverhangSpeed),
            Percent50OverhangSpeed = DefaultIntIfMissing(migrated.Percent50OverhangSpeed, profileLimits.Percent50OverhangSpeed),
            Percent75OverhangSpeed = DefaultIntIfMissing(migrated.Percent75OverhangSpeed, profileLimits.Percent75OverhangSpeed),
            Percent100OverhangSpeed = DefaultIntIfMissing(migrated.Percent100OverhangSpeed, profileLimits.Percent100OverhangSpeed),
            Percent10OverhangSpeedOver = migrated.Percent10OverhangSpeedOver ?? DefaultIntIfMissing(migrated.Percent10OverhangSpeed, profileLimits.Percent10OverhangSpeed),
            Percent25OverhangSpeedOver = migrated.Percent25OverhangSpeedOver ?? DefaultIntIfMissing(migrated.Percent25OverhangSpeed, profileLimits.Percent25OverhangSpeed),
            Percent50OverhangSpeedOver = migrated.Percent50OverhangSpeedOver ?? DefaultIntIfMissing(migrated.Percent50OverhangSpeed, profileLimits.Percent50OverhangSpeed),
            Percent75OverhangSpeedOver = migrated.Percent75OverhangSpeedOver ?? DefaultIntIfMissing(migrated.Percent75OverhangSpeed, profileLimits.Percent75OverhangSpeed),
            Percent100OverhangSpeedOver = migrated.Percent100OverhangSpeedOver ?? DefaultIntIfMissing(migrated.Percent100OverhangSpeed, profileLimits.Percent100OverhangSpeed),
            EnableSlowDownAtOverhang = migrated.EnableSlowDownAtOverhang,
            EnableSlowDownAtOverhangOver = migrated.EnableSlowDownAtOverhangOver ?? migrated.EnableSlowDownAtOverhang,
            EnableSlowDownAtPredictedWallCurl = migrated.EnableSlowDownAtPredictedWallCurl,
            EnableSlowDownAtPredictedWallCurlOver = migrated.EnableSlowDownAtPredictedWallCurlOver ?? migrated.EnableSlowDownAtPredictedWallCurl,
            EnableWallSpeedSmoothing = migrated.EnableWallSpeedSmoothing,
            EnableWallSpeedSmoothingOver = migrated.EnableWallSpeedSmoothingOver ?? migrated.EnableWallSpeedSmoothing,
            WallSpeedSmoothingCoefficient = DefaultIfMissing(migrated.WallSpeedSmoothingCoefficient, profileLimits.WallSpeedSmoothingCoefficient),
            WallSpeedSmoothingCoefficientOver = migrated.WallSpeedSmoothingCoefficientOver ?? DefaultIfMissing(migrated.WallSpeedSmoothingCoefficient, profileLimits.WallSpeedSmoothingCoefficient),
            EnableSlowDownAtShortPrintTimeLayer = migrated.EnableSlowDownAtShortPrintTimeLayer,
            EnableSlowDownAtShortPrintTimeLayerOver = migrated.EnableSlowDownAtShortPrintTimeLayerOver ?? migrated.EnableSlowDownAtShortPrintTimeLayer,
            MinPrintSpeedForSlowDownAtShortPrintTimeLayer = DefaultIfMissing(migrated.MinPrintSpeedForSlowDownAtShortPrintTimeLayer, profileLimits.MinPrintSpeedForSlowDownAtShortPrintTimeLayer),
            MinPrintSpeedForSlowDownAtShortPrintTimeLayerOver = migrated.MinPrintSpeedForSlowDownAtShortPrintTimeLayerOver ?? DefaultIfMissing(migrated.MinPrintSpeedForSlowDownAtShortPrintTimeLayer, profileLimits.MinPrintSpeedForSlowDownAtShortPrintTimeLayer),
            EnableHeightSlowdown = migrated.EnableHeightSlowdown,
            EnableHeightSlowdownOver = migrated.EnableHeightSlowdownOver ?? migrated.EnableHeightSlowdown,
            SlowdownStartHeight = migrated.SlowdownStartHeight,
            SlowdownStartHeightOver = migrated.SlowdownStartHeightOver ?? migrated.SlowdownStartHeight,
            SlowdownStartSpeed = migrated.SlowdownStartSpeed,
            SlowdownStartSpeedOver = migrated.SlowdownStartSpeedOver ?? migrated.SlowdownStartSpeed,
            SlowdownEndHeight = migrated.SlowdownEndHeight,
            SlowdownEndHeightOver = migrated.SlowdownEndHeightOver ?? migrated.SlowdownEndHeight,
            SlowdownEndSpeed = migrated.SlowdownEndSpeed,
            SlowdownEndSpeedOver = migrated.SlowdownEndSpeedOver ?? migrated.SlowdownEndSpeed,
            ReplaceFiberPlasticSolidInfillPattern = migrated.ReplaceFiberPlasticSolidInfillPattern,
            ReplaceFiberPlasticSolidInfillPatternOver = migrated.ReplaceFiberPlasticSolidInfillPatternOver ?? migrated.ReplaceFiberPlasticSolidInfillPattern,
            ReplaceFiberPlasticSolidExtrusionMultP = DefaultIfMissing(migrated.ReplaceFiberPlasticSolidExtrusionMultP, profileLimits.ReplaceFiberPlasticSolidExtrusionMultP),
            ReplaceFiberPlasticSolidExtrusionMultPOver = migrated.ReplaceFiberPlasticSolidExtrusionMultPOver ?? DefaultIfMissing(migrated.ReplaceFiberPlasticSolidExtrusionMultP, profileLimits.ReplaceFiberPlasticSolidExtrusionMultP),
            ReplaceFiberPlasticSolidEWCoeff = DefaultIfMissing(migrated.ReplaceFiberPlasticSolidEWCoeff, profileLimits.ReplaceFiberPlasticSolidEWCoeff),
            ReplaceFiberPlasticSolidEWCoeffOver = migrated.ReplaceFiberPlasticSolidEWCoeffOver ?? DefaultIfMissing(migrated.ReplaceFiberPlasticSolidEWCoeff, profileLimits.ReplaceFiberPlasticSolidEWCoeff),
            ReplaceFiberPlasticSolidEWMM = DefaultIfMissing(migrated.ReplaceFiberPlasticSolidEWMM, profileLimits.ReplaceFiberPlasticSolidEWMM),
            ReplaceFiberPlasticSolidEWMMOver = migrated.ReplaceFiberPlasticSolidEWMMOver ?? DefaultIfMissing(migrated.ReplaceFiberPlasticSolidEWMM, profileLimits.ReplaceFiberPlasticSolidEWMM),
            ReplaceFiberPlasticSolidSpeed = DefaultIntIfMissing(migrated.ReplaceFiberPlasticSolidSpeed, profileLimits.ReplaceFiberPlasticSolidSpeed),
            ReplaceFiberPlasticSolidSpeedOver = migrated.ReplaceFiberPlasticSolidSpeedOver ?? DefaultIntIfMissing(migrated.ReplaceFiberPlasticSolidSpeed, profileLimits.ReplaceFiberPlasticSolidSpeed),
            ReplaceFiberPlasticSolidInfillAngle = migrated.ReplaceFiberPlasticSolidInfillAngle,
            ReplaceFiberPlasticSolidInfillAngleOver = migrated.ReplaceFiberPlasticSolidInfillAngleOver ?? migrated.ReplaceFiberPlasticSolidInfillAngle,
            ReplaceFiberPlasticSolidInfillAngleStep = DefaultIfMissing(migrated.ReplaceFiberPlasticSolidInfillAngleStep, profileLimits.ReplaceFiberPlasticSolidInfillAngleStep),
            ReplaceFiberPlasticSolidInfillAngleStepOver = migrated.ReplaceFiberPlasticSolidInfillAngleStepOver ?? DefaultIfMissing(migrated.ReplaceFiberPlasticSolidInfillAngleStep, profileLimits.ReplaceFiberPlasticSolidInfillAngleStep),
            ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatio = migrated.ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatio,
            ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatioOver = migrated.ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatioOver ?? migrated.ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatio,
            PlasticExtrusionCompensationRatio = DefaultIfMissing(migrated.PlasticExtrusionCompensationRatio, profileLimits.PlasticExtrusionCompensationRatio),
            FiberExtrusionCompensationRatio = DefaultIfMissing(migrated.FiberExtrusionCompensationRatio, profileLimits.FiberExtrusionCompensationRatio),
            NozzleContactRadius = DefaultIfMissing(migrated.NozzleContactRadius, profileLimits.NozzleContactRadius),
            NozzleContactRadiusExtended = DefaultIfMissing(migrated.NozzleContactRadiusExtended, profileLimits.NozzleContactRadiusExtended),
            ProfileEnable = profileLimits.ProfileEnable.DefaultValue
        };
        // The debug line depends only on OverhangSpeed or ReplaceFiberPlasticSolidSpeed having
        // changed; defaults applied to other fields alone are not logged.
        if (supplemental.OverhangSpeed != migrated.OverhangSpeed || supplemental.ReplaceFiberPlasticSolidSpeed != migrated.ReplaceFiberPlasticSolidSpeed)
        {
            _logger.LogDebug("Applied profile supplemental defaults for version {ExportedVersion}, profile {ProfileId}",
                exportedVersion, profile.Id);
        }
        migrated = supplemental;
        return migrated;
    }
    /// <summary>
    /// For files exported before version 16, a nozzle diameter of zero or less becomes 0.7; a
    /// positive value is kept. For version 16 and later the same extruder instance is returned
    /// unchanged.
    /// </summary>
    private Aura.Models.DTO.Settings.ExtruderCDTO ApplyExtruderCVersionMigration(Models.DTO.Settings.ExtruderCDTO extruderC, int exportedVersion)
{
    if (exportedVersion < 16)
    {
        var migratedExtruder = extruderC with
        {
            NozzleCDiameter = extruderC.NozzleCDiameter > 0 ? extruderC.NozzleCDiameter : 0.7
        };
        _logger.LogDebug("Applied Migration16 defaults: NozzleCDiameter={0}", migratedExtruder.NozzleCDiameter);
        return migratedExtruder;
    }
    return extruderC;
}
        /// <summary>
        /// Converts a slot extruder material DTO to its entity by delegating to the injected
        /// mapper.
        /// </summary>
        private SlotExtruderMaterial MapSlotExtruderMaterialDTOToEntity(SlotExtruderMaterialDTO dto)
      {
        return _slotExtruderMaterialMapper.Map(dto);
      }

        /// <summary>
        /// Any non-null reference is replaced by the target project id, whatever it pointed to
        /// before; null stays null. For example, an imported id X becomes targetProjectId, and a
        /// missing reference remains missing.
        /// </summary>
        internal static Guid? RemapNullableProjectReference(Guid? value, Guid targetProjectId)
        {
            return value.HasValue ? targetProjectId : null;
        }

        /// <summary>
        /// Builds the camelCase key by lowercasing only the first character, so "GapFillSpeed" is
        /// written as "gapFillSpeed". The value is serialized with default serializer options and
        /// added only when the key is absent; an existing key keeps its current value, even null.
        /// An empty propertyName makes propertyName[0] throw.
        /// </summary>
        private static void AddMissingProfilePropertyFromLegacy<T>(string propertyName, T value, JsonObject profile, ref bool changed)
        {
            var canonicalName = char.ToLowerInvariant(propertyName[0]) + propertyName[1..];
            if (!profile.ContainsKey(canonicalName))
            {
                profile[canonicalName] = JsonSerializer.SerializeToNode(value);
                changed = true;
            }
        }

        /// <summary>
        /// Looks up both names in source but writes into profile, so source and profile can be
        /// different objects. Nothing happens when source already has the new name or when the
        /// legacy value is missing or null. Otherwise the legacy value goes into profile under the
        /// new name.
        /// </summary>
        private static void AddMissingProfileNodeFromLegacy(string name, string legacyName, JsonObject profile, JsonObject source, ref bool changed)
        {
            if (source.ContainsKey(name) ||
                !source.TryGetPropertyValue(legacyName, out var value) ||
                value == null)
            {
                return;
            }

            // DeepClone is required because a JsonNode can belong to only one parent; adding the
            // node that source still holds would throw.
            profile[name] = value.DeepClone();
            // The legacy "Over" value is copied, null included, only when source lacks the new
            // "Over" key. `changed` is set whether or not an Over value was copied.
            if (!source.ContainsKey(name + "Over") &&
                source.TryGetPropertyValue(legacyName + "Over", out var over))
            {
                profile[name + "Over"] = over?.DeepClone();
            }

            changed = true;
        }

        /// <summary>
        /// Checks both the base key and its "Over" key and lowers any int value above maximum to
        /// maximum. With a maximum of 100, 150 becomes 100 while 100 is left alone. Missing keys,
        /// null values and values that do not read as int are skipped.
        /// </summary>
        private static void ClampOldLegacyMaximum(string name, int maximum, JsonObject profile, ref bool changed)
        {
            foreach (var propertyName in new[] { name, name + "Over" })
            {
                if (profile[propertyName] is JsonValue value && value.TryGetValue<int>(out var intValue) && intValue > maximum)
                {
                    profile[propertyName] = maximum;
                    changed = true;
                }
            }
        }

        /// <summary>
        /// Uses the same zero-means-missing rule as the profile migration: exactly 0.0 becomes the
        /// limit default and any other value is returned unchanged.
        /// </summary>
        internal static double BackfillV52MissingValue(double value, Models.Limits.ValueInfoLimit<double> limit)
        {
            return value == 0 ? limit.DefaultValue : value;
        }

        /// <summary>
        /// Integer form of the same rule; a stored 0 becomes DefaultValue, and negative or positive
        /// values pass through.
        /// </summary>
        internal static int BackfillV52MissingValue(int value, Models.Limits.ValueInfoLimit<int> limit)
        {
            return value == 0 ? limit.DefaultValue : value;
        }

        public static partial class PrivateNames
        {
            /// <summary>
            /// Each property returns a string equal to its own name, one for each injected
            /// dependency listed.
            /// </summary>
            public static string _projectService { get { return "_projectService"; } }
            public static string _projectMapper { get { return "_projectMapper"; } }
            public static string _fileService { get { return "_fileService"; } }
            public static string _projectRepository { get { return "_projectRepository"; } }
            public static string _plasticMapper { get { return "_plasticMapper"; } }
            public static string _compositeMapper { get { return "_compositeMapper"; } }
            public static string _printerMapper { get { return "_printerMapper"; } }
            public static string _profileMapper { get { return "_profileMapper"; } }
            public static string _extruderPMapper { get { return "_extruderPMapper"; } }
            public static string _extruderCMapper { get { return "_extruderCMapper"; } }
            public static string _slotMapper { get { return "_slotMapper"; } }
            public static string _profileMaterialMapper { get { return "_profileMaterialMapper"; } }
            public static string _profileGroupMapper { get { return "_profileGroupMapper"; } }
            public static string _settingSetMapper { get { return "_settingSetMapper"; } }
            public static string _partMapper { get { return "_partMapper"; } }
            public static string _maskPartMapper { get { return "_maskPartMapper"; } }
            public static string _layupRuleMapper { get { return "_layupRuleMapper"; } }
            public static string _slotExtruderMaterialMapper { get { return "_slotExtruderMaterialMapper"; } }
            public static string _settingsSetMapper { get { return "_settingsSetMapper"; } }
            public static string _plasticRepository { get { return "_plasticRepository"; } }
        }
    }
}
