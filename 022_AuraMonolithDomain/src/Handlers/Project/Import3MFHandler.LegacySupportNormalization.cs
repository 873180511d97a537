/*
 * Brings project-settings JSON from an imported 3MF up to the current support-profile shape, and
 * adds two record helpers that replace zero values in speedy and reinforced profiles with limit
 * defaults. The JSON path runs two text-level compatibility passes, parses the result, and then
 * walks each profile object in four named arrays. For each profile it snapshots the fields as
 * read, converts profiles that carry only the old supportFillType model, fills any absent support
 * keys from ProfileLimits defaults, and resets tree-mode tokens of 0. A shared changed flag,
 * passed by ref through SetIfMissing, MigrateLegacyPropertyIfPresent and SetChangedIfDiffers,
 * decides whether the rebuilt tree or the untouched input string is returned.
 */
using System.IO.Compression;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models;
using Aura.Models.Serialization;
using Aura.Monolith.API.Contract.Requests.Project;
using Aura.Monolith.API.Contract.Responses.Project;
using Aura.Monolith.Domain.Services;
using Aura.Models.DTO.Settings.TypedProfiles;
using Aura.Models.DTO.Settings;
using Aura.Models.Limits;
using Aura2.Aura.Models.Enums;
using Aura2.SettingsDB.Enums;
using Microsoft.Extensions.Logging;
using NLog;
using MediatR;
using Microsoft.Extensions.Configuration;

namespace Aura.Monolith.Domain.Handlers.Project;

public partial class Import3MFHandler : IRequestHandler<Import3MFRequest, BaseResponse<OpenProjectResponse>>
{
    /// <summary>
    /// Returns the input string itself when nothing was migrated or defaulted, so settings that are
    /// already current keep their exact text and formatting; otherwise it returns the re-serialized
    /// root.
    /// </summary>
    private static string NormalizeLegacySupportImport(string projectSettingsJson)
    {
        // The two compatibility passes run on raw text before parsing, and their output is what
        // every later step reads.
        var migratedJson = SupportProfileJsonCompatibility.NormalizeReadJson(projectSettingsJson);
        migratedJson = SupportProfileJsonCompatibility.NormalizeLegacyInterfaceUnitsReadJson(migratedJson);
        // JsonNode.Parse throws JsonException on malformed text, and this method does not catch
        // it. Valid JSON whose top level is not an object, such as an array, returns the migrated
        // text as is. The case-insensitive option applies to lookups on the parsed objects, so
        // keys like "ClassicSupportWallCount" and "classicSupportWallCount" match the same
        // property.
        if (JsonNode.Parse(migratedJson, new JsonNodeOptions { PropertyNameCaseInsensitive = true }) is not JsonObject root)
            return migratedJson;

        // One limits instance supplies every default and maximum for all profiles in this call.
        var limits = new ProfileLimits();
        // Starts as true when the text passes already rewrote something, so that output is kept
        // even if no profile needs work.
        var changed = migratedJson != projectSettingsJson;

        // Only these four top-level arrays are visited, and each one is optional.
        foreach (var propertyName in new[] { "profiles", "speedyProfiles", "reinForcedProfiles", "fortifiedProfiles" })
        {
            // A missing key, a JSON null or a non-array value under the name is skipped without
            // error.
            if (root[propertyName] is not JsonArray profiles)
                continue;

            // Entries that are not JSON objects, such as nulls or numbers, are filtered out and
            // left as they are.
            foreach (var currentProfile in profiles.OfType<JsonObject>())
            {
                // The foreach variable cannot be passed by ref, so the node is copied into a
                // local; both refer to the same object inside the array, and writes through
                // profile change root.
                var profile = currentProfile;
                // A detached snapshot of the profile as read. Every legacy check and copy below
                // reads from this snapshot, so values written into profile earlier in this
                // iteration never feed a later migration or default test.
                var originalFields = (JsonObject)profile.DeepClone();
                // A profile counts as legacy only when it has supportFillType and none of the
                // newer support keys listed here. A profile that has supportFillType and also, for
                // example, treeSupportBodyInfillType is treated as current, and its old field is
                // ignored.
                var migratedFromLegacySupport = originalFields.ContainsKey("supportFillType")
                    && !originalFields.ContainsKey("currentSupportType")
                    && !originalFields.ContainsKey("supportType")
                    && !originalFields.ContainsKey("classicSupportBodyInfillType")
                    && !originalFields.ContainsKey("classicInterfaceSupportInfillType")
                    && !originalFields.ContainsKey("treeSupportBodyInfillType")
                    && !originalFields.ContainsKey("treeInterfaceSupportInfillType")
                    && !originalFields.ContainsKey("hybridClassicSupportBodyInfillType")
                    && !originalFields.ContainsKey("hybridClassicInterfaceSupportInfillType")
                    && !originalFields.ContainsKey("hybridTreeSupportBodyInfillType")
                    && !originalFields.ContainsKey("hybridTreeInterfaceSupportInfillType")
                    && !originalFields.ContainsKey("organicTreeSupportBodyInfillType")
                    && !originalFields.ContainsKey("organicTreeInterfaceSupportInfillType");

                // Runs for every profile, legacy or not. When the snapshot holds
                // currentSupportType, its value is copied to supportType; a legacy profile never
                // has that key, so for such profiles this step does nothing.
                MigrateLegacyPropertyIfPresent("currentSupportType", "supportType", ref changed, ref profile, ref originalFields);

                // Converts the old single support-fill model and always counts as a change,
                // because the interface layer counts below are overwritten whatever they held.
                if (migratedFromLegacySupport)
                {
                    // The stored supportFillType must be an integer token, because GetValue<int>
                    // converts the value directly rather than trying.
                    var legacySupportType = originalFields["supportFillType"]!.GetValue<int>();
                    // Maps the old value to the two-state type. For example, supportFillType 2
                    // becomes currentSupportType 1, and any other integer, such as 0 or 1, becomes
                    // 0.
                    profile["currentSupportType"] = legacySupportType == 2 ? 1 : 0;

                    // An override already in the snapshot wins, and the legacy override is then
                    // not consulted.
                    if (!originalFields.ContainsKey("currentSupportTypeOver"))
                    {
                        // The as-cast yields null when supportFillTypeOver is absent, a JSON null
                        // or not a value node, and in those cases no override is written.
                        var supportFillTypeOver = originalFields["supportFillTypeOver"] as JsonValue;
                        if (supportFillTypeOver is not null)
                        {
                            // Uses the same mapping as the base value: an override of 2 becomes 1,
                            // and anything else becomes 0.
                            var legacyOverrideSupportType = supportFillTypeOver.GetValue<int>();
                            profile["currentSupportTypeOver"] = legacyOverrideSupportType == 2 ? 1 : 0;
                        }
                    }

                    // Legacy profiles had no interface layer counts, so both counts get the limit
                    // defaults.
                    profile["supportTopInterfaceLayerCount"] = limits.SupportTopInterfaceLayerCount.DefaultValue;
                    profile["supportBottomInterfaceLayerCount"] = limits.SupportBottomInterfaceLayerCount.DefaultValue;
                    // Clears both count overrides to JSON null rather than removing the keys, so
                    // the keys stay present for SetIfMissing below.
                    profile["supportTopInterfaceLayerCountOver"] = null;
                    profile["supportBottomInterfaceLayerCountOver"] = null;

                    // Each call copies the first key's original value, when present, into the
                    // second key; absent sources leave the target untouched.
                    MigrateLegacyPropertyIfPresent("classicSupportBaseFillAngle", "supportFillAngle", ref changed, ref profile, ref originalFields);
                    MigrateLegacyPropertyIfPresent("classicSupportXYDistance", "supportXYDistance", ref changed, ref profile, ref originalFields);
                    MigrateLegacyPropertyIfPresent("classicSupportExpansion", "supportExpansion", ref changed, ref profile, ref originalFields);
                    // Runs after the classic expansion copy, so when both classicSupportExpansion
                    // and treeSupportExpansion exist, the tree value ends up in supportExpansion.
                    MigrateLegacyPropertyIfPresent("treeSupportExpansion", "supportExpansion", ref changed, ref profile, ref originalFields);

                    // Uses the same ordering rule: the tree interface angle and step copies run
                    // after the classic ones and overwrite them when both sources exist.
                    MigrateLegacyPropertyIfPresent("classicSupportInterfaceFillAngle", "interfaceSupportFillAngle", ref changed, ref profile, ref originalFields);
                    MigrateLegacyPropertyIfPresent("classicSupportInterfaceFillAngleStep", "interfaceSupportFillAngleStep", ref changed, ref profile, ref originalFields);
                    MigrateLegacyPropertyIfPresent("treeSupportInterfaceFillAngle", "interfaceSupportFillAngle", ref changed, ref profile, ref originalFields);
                    MigrateLegacyPropertyIfPresent("treeSupportInterfaceFillAngleStep", "interfaceSupportFillAngleStep", ref changed, ref profile, ref originalFields);

                    // Copies the classic wall count to supportShellLoopsCount before the
                    // comparison below reads the same key from the live profile.
                    MigrateLegacyPropertyIfPresent("classicSupportWallCount", "supportShellLoopsCount", ref changed, ref profile, ref originalFields);
                    // Only sets the flag when the stored wall count is a number other than the
                    // limit's maximum; the value itself is not rewritten here.
                    SetChangedIfDiffers("classicSupportWallCount", limits.ClassicSupportWallCount.Max, ref changed, ref profile);

                    // Set unconditionally, because the layer-count writes above always alter a
                    // legacy profile.
                    changed = true;
                }

                // From here on, every profile gets each absent support key with its limit default.
                // Because lookups ignore case, an existing camelCase key counts as present and
                // keeps its value, while a missing key is added with the casing written here. A
                // key that exists with a JSON null value is also kept.
                SetIfMissing("CurrentNormalSupportStyle", limits.CurrentNormalSupportStyle.DefaultValue, ref changed, ref profile);
                SetIfMissing("ClassicSupportMode", limits.ClassicSupportMode.DefaultValue, ref changed, ref profile);
                SetIfMissing("ClassicSupportBodyInfillType", limits.ClassicSupportBodyInfillType.DefaultValue, ref changed, ref profile);
                SetIfMissing("ClassicSupportBaseFillAngle", limits.ClassicSupportBaseFillAngle.DefaultValue, ref changed, ref profile);
                SetIfMissing("ClassicSupportXYDistance", limits.ClassicSupportXYDistance.DefaultValue, ref changed, ref profile);
                SetIfMissing("ClassicSupportExpansion", limits.ClassicSupportExpansion.DefaultValue, ref changed, ref profile);
                SetIfMissing("ClassicSupportBasePatternSpacing", limits.ClassicSupportBasePatternSpacing.DefaultValue, ref changed, ref profile);
                SetIfMissing("ClassicInterfaceSupportInfillType", limits.ClassicInterfaceSupportInfillType.DefaultValue, ref changed, ref profile);
                SetIfMissing("ClassicSupportTopInterfaceSpacing", limits.ClassicSupportTopInterfaceSpacing.DefaultValue, ref changed, ref profile);
                SetIfMissing("ClassicSupportBottomInterfaceSpacing", limits.ClassicSupportBottomInterfaceSpacing.DefaultValue, ref changed, ref profile);
                SetIfMissing("ClassicSupportTopZDistance", limits.ClassicSupportTopZDistance.DefaultValue, ref changed, ref profile);
                SetIfMissing("ClassicSupportBottomZDistance", limits.ClassicSupportBottomZDistance.DefaultValue, ref changed, ref profile);
                SetIfMissing("SupportThresholdAngleDegree", limits.SupportThresholdAngleDegree.DefaultValue, ref changed, ref profile);
                SetIfMissing("ClassicSupportUseIndependentLayerHeight", limits.ClassicSupportUseIndependentLayerHeight.DefaultValue, ref changed, ref profile);
                SetIfMissing("ClassicSupportMinLayerHeight", limits.ClassicSupportMinLayerHeight.DefaultValue, ref changed, ref profile);
                SetIfMissing("ClassicSupportMaxLayerHeight", limits.ClassicSupportMaxLayerHeight.DefaultValue, ref changed, ref profile);
                SetIfMissing("ClassicSupportRemoveSmallOverhang", limits.ClassicSupportRemoveSmallOverhang.DefaultValue, ref changed, ref profile);
                SetIfMissing("ClassicSupportAutoBrim", limits.ClassicSupportAutoBrim.DefaultValue, ref changed, ref profile);
                SetIfMissing("ClassicSupportBrimWidth", limits.ClassicSupportBrimWidth.DefaultValue, ref changed, ref profile);
                SetIfMissing("ClassicSupportWallCount", limits.ClassicSupportWallCount.DefaultValue, ref changed, ref profile);
                SetIfMissing("TreeSupportMode", limits.TreeSupportMode.DefaultValue, ref changed, ref profile);
                SetIfMissing("TreeSupportExpansion", limits.TreeSupportExpansion.DefaultValue, ref changed, ref profile);
                SetIfMissing("TreeSupportBodyInfillType", limits.TreeSupportBodyInfillType.DefaultValue, ref changed, ref profile);
                // This default is cast to int so it is stored as a JSON number, since JsonNode has
                // implicit conversions from numeric primitives but not from enum types.
                SetIfMissing("TreeInterfaceSupportInfillType", (int)limits.TreeInterfaceSupportInfillType.DefaultValue, ref changed, ref profile);
                SetIfMissing("TreeSupportBodyFillDensity", limits.TreeSupportBodyFillDensity.DefaultValue, ref changed, ref profile);
                SetIfMissing("TreeSupportBodyFillAngle", limits.TreeSupportBodyFillAngle.DefaultValue, ref changed, ref profile);
                SetIfMissing("TreeSupportBodyFillAngleStep", limits.TreeSupportBodyFillAngleStep.DefaultValue, ref changed, ref profile);
                SetIfMissing("TreeSupportInterfaceFillAngle", limits.TreeSupportInterfaceFillAngle.DefaultValue, ref changed, ref profile);
                SetIfMissing("TreeSupportInterfaceFillAngleStep", limits.TreeSupportInterfaceFillAngleStep.DefaultValue, ref changed, ref profile);
                SetIfMissing("TreeSupportTopInterfaceSpacing", limits.TreeSupportTopInterfaceSpacing.DefaultValue, ref changed, ref profile);
                SetIfMissing("TreeSupportBottomInterfaceSpacing", limits.TreeSupportBottomInterfaceSpacing.DefaultValue, ref changed, ref profile);
                SetIfMissing("TreeSupportTopZDistance", limits.TreeSupportTopZDistance.DefaultValue, ref changed, ref profile);
                SetIfMissing("TreeSupportBottomZDistance", limits.TreeSupportBottomZDistance.DefaultValue, ref changed, ref profile);
                SetIfMissing("TreeSupportUseIndependentLayerHeight", limits.TreeSupportUseIndependentLayerHeight.DefaultValue, ref changed, ref profile);
                SetIfMissing("TreeSupportMinLayerHeight", limits.TreeSupportMinLayerHeight.DefaultValue, ref changed, ref profile);
                SetIfMissing("TreeSupportMaxLayerHeight", limits.TreeSupportMaxLayerHeight.DefaultValue, ref changed, ref profile);
                SetIfMissing("TreeSupportRemoveSmallOverhangs", limits.TreeSupportRemoveSmallOverhangs.DefaultValue, ref changed, ref profile);
                SetIfMissing("TreeSupportAutoBrim", limits.TreeSupportAutoBrim.DefaultValue, ref changed, ref profile);
                SetIfMissing("TreeSupportBrimWidth", limits.TreeSupportBrimWidth.DefaultValue, ref changed, ref profile);
                SetIfMissing("TreeSupportWallCount", limits.TreeSupportWallCount.DefaultValue, ref changed, ref profile);

                // The hybrid keys follow the same rule: they are added only when absent, and
                // existing values are never compared against the defaults.
                SetIfMissing("HybridSupportMode", limits.HybridSupportMode.DefaultValue, ref changed, ref profile);
                SetIfMissing("HybridSupportOnBuildPlateOnly", limits.HybridSupportOnBuildPlateOnly.DefaultValue, ref changed, ref profile);
                SetIfMissing("HybridSupportThresholdAngleDegree", limits.HybridSupportThresholdAngleDegree.DefaultValue, ref changed, ref profile);
                SetIfMissing("HybridSupportCriticalRegionsOnly", limits.HybridSupportCriticalRegionsOnly.DefaultValue, ref changed, ref profile);
                SetIfMissing("HybridSupportRemoveSmallOverhangs", limits.HybridSupportRemoveSmallOverhangs.DefaultValue, ref changed, ref profile);
                SetIfMissing("HybridSupportExpansion", limits.HybridSupportExpansion.DefaultValue, ref changed, ref profile);
                SetIfMissing("HybridSupportXYDistance", limits.HybridSupportXYDistance.DefaultValue, ref changed, ref profile);
                SetIfMissing("HybridSupportTopZDistance", limits.HybridSupportTopZDistance.DefaultValue, ref changed, ref profile);
                SetIfMissing("HybridSupportBottomZDistance", limits.HybridSupportBottomZDistance.DefaultValue, ref changed, ref profile);
                SetIfMissing("HybridSupportUseIndependentLayerHeight", limits.HybridSupportUseIndependentLayerHeight.DefaultValue, ref changed, ref profile);
                SetIfMissing("HybridSupportMinLayerHeight", limits.HybridSupportMinLayerHeight.DefaultValue, ref changed, ref profile);
                SetIfMissing("HybridSupportMaxLayerHeight", limits.HybridSupportMaxLayerHeight.DefaultValue, ref changed, ref profile);
                SetIfMissing("HybridSupportGenerateTopInterface", limits.HybridSupportGenerateTopInterface.DefaultValue, ref changed, ref profile);
                SetIfMissing("HybridSupportTopInterfaceLayerCount", limits.HybridSupportTopInterfaceLayerCount.DefaultValue, ref changed, ref profile);
                SetIfMissing("HybridSupportGenerateBottomInterface", limits.HybridSupportGenerateBottomInterface.DefaultValue, ref changed, ref profile);
                SetIfMissing("HybridSupportBottomInterfaceLayerCount", limits.HybridSupportBottomInterfaceLayerCount.DefaultValue, ref changed, ref profile);

                // Hybrid tree and hybrid classic settings are filled separately, each from its own
                // limit entry.
                SetIfMissing("HybridTreeSupportBranchDistance", limits.HybridTreeSupportBranchDistance.DefaultValue, ref changed, ref profile);
                SetIfMissing("HybridTreeSupportBranchDiameter", limits.HybridTreeSupportBranchDiameter.DefaultValue, ref changed, ref profile);
                SetIfMissing("HybridTreeSupportBranchAngle", limits.HybridTreeSupportBranchAngle.DefaultValue, ref changed, ref profile);
                SetIfMissing("HybridTreeSupportBranchDiameterAngle", limits.HybridTreeSupportBranchDiameterAngle.DefaultValue, ref changed, ref profile);
                SetIfMissing("HybridTreeSupportBodyInfillType", limits.HybridTreeSupportBodyInfillType.DefaultValue, ref changed, ref profile);
                SetIfMissing("HybridTreeSupportBodyFillDensity", limits.HybridTreeSupportBodyFillDensity.DefaultValue, ref changed, ref profile);
                SetIfMissing("HybridTreeSupportBodyFillAngle", limits.HybridTreeSupportBodyFillAngle.DefaultValue, ref changed, ref profile);
                SetIfMissing("HybridTreeSupportBodyFillAngleStep", limits.HybridTreeSupportBodyFillAngleStep.DefaultValue, ref changed, ref profile);
                SetIfMissing("HybridTreeSupportWallCount", limits.HybridTreeSupportWallCount.DefaultValue, ref changed, ref profile);
                SetIfMissing("HybridClassicSupportBodyInfillType", limits.HybridClassicSupportBodyInfillType.DefaultValue, ref changed, ref profile);
                SetIfMissing("HybridClassicSupportBasePatternSpacing", limits.HybridClassicSupportBasePatternSpacing.DefaultValue, ref changed, ref profile);
                SetIfMissing("HybridClassicSupportBaseFillAngle", limits.HybridClassicSupportBaseFillAngle.DefaultValue, ref changed, ref profile);
                SetIfMissing("HybridClassicSupportWallCount", limits.HybridClassicSupportWallCount.DefaultValue, ref changed, ref profile);
                SetIfMissing("HybridTreeInterfaceSupportInfillType", limits.HybridTreeInterfaceSupportInfillType.DefaultValue, ref changed, ref profile);
                SetIfMissing("HybridTreeSupportInterfaceFillAngle", limits.HybridTreeSupportInterfaceFillAngle.DefaultValue, ref changed, ref profile);
                SetIfMissing("HybridTreeSupportInterfaceFillAngleStep", limits.HybridTreeSupportInterfaceFillAngleStep.DefaultValue, ref changed, ref profile);
                SetIfMissing("HybridTreeSupportTopInterfaceSpacing", limits.HybridTreeSupportTopInterfaceSpacing.DefaultValue, ref changed, ref profile);
                SetIfMissing("HybridTreeSupportBottomInterfaceSpacing", limits.HybridTreeSupportBottomInterfaceSpacing.DefaultValue, ref changed, ref profile);
                SetIfMissing("HybridClassicInterfaceSupportInfillType", limits.HybridClassicInterfaceSupportInfillType.DefaultValue, ref changed, ref profile);
                SetIfMissing("HybridClassicSupportTopInterfaceSpacing", limits.HybridClassicSupportTopInterfaceSpacing.DefaultValue, ref changed, ref profile);
                SetIfMissing("HybridClassicSupportBottomInterfaceSpacing", limits.HybridClassicSupportBottomInterfaceSpacing.DefaultValue, ref changed, ref profile);
                SetIfMissing("HybridTreeSupportAutoBrim", limits.HybridTreeSupportAutoBrim.DefaultValue, ref changed, ref profile);
                SetIfMissing("HybridTreeSupportBrimWidth", limits.HybridTreeSupportBrimWidth.DefaultValue, ref changed, ref profile);
                SetIfMissing("HybridClassicSupportAutoBrim", limits.HybridClassicSupportAutoBrim.DefaultValue, ref changed, ref profile);
                SetIfMissing("HybridClassicSupportBrimWidth", limits.HybridClassicSupportBrimWidth.DefaultValue, ref changed, ref profile);

                // The organic tree keys close the default pass; the tree-mode reset below runs
                // after them.
                SetIfMissing("OrganicTreeSupportBodyInfillType", limits.OrganicTreeSupportBodyInfillType.DefaultValue, ref changed, ref profile);
                SetIfMissing("OrganicTreeSupportBodyFillDensity", limits.OrganicTreeSupportBodyFillDensity.DefaultValue, ref changed, ref profile);
                SetIfMissing("OrganicTreeSupportBodyFillAngle", limits.OrganicTreeSupportBodyFillAngle.DefaultValue, ref changed, ref profile);
                SetIfMissing("OrganicTreeSupportBodyFillAngleStep", limits.OrganicTreeSupportBodyFillAngleStep.DefaultValue, ref changed, ref profile);
                SetIfMissing("OrganicTreeSupportMode", limits.OrganicTreeSupportMode.DefaultValue, ref changed, ref profile);
                SetIfMissing("OrganicTreeSupportExpansion", limits.OrganicTreeSupportExpansion.DefaultValue, ref changed, ref profile);
                SetIfMissing("OrganicTreeSupportAutoBrim", limits.OrganicTreeSupportAutoBrim.DefaultValue, ref changed, ref profile);
                SetIfMissing("OrganicTreeSupportBrimWidth", limits.OrganicTreeSupportBrimWidth.DefaultValue, ref changed, ref profile);
                SetIfMissing("OrganicTreeSupportInterfaceFillAngle", limits.OrganicTreeSupportInterfaceFillAngle.DefaultValue, ref changed, ref profile);
                SetIfMissing("OrganicTreeSupportInterfaceFillAngleStep", limits.OrganicTreeSupportInterfaceFillAngleStep.DefaultValue, ref changed, ref profile);
                SetIfMissing("OrganicTreeSupportBranchDiameterAngle", limits.OrganicTreeSupportBranchDiameterAngle.DefaultValue, ref changed, ref profile);
                SetIfMissing("OrganicTreeSupportWallCount", limits.OrganicTreeSupportWallCount.DefaultValue, ref changed, ref profile);
                SetIfMissing("OrganicTreeSupportXYDistance", limits.OrganicTreeSupportXYDistance.DefaultValue, ref changed, ref profile);
                SetIfMissing("OrganicTreeSupportTopZDistance", limits.OrganicTreeSupportTopZDistance.DefaultValue, ref changed, ref profile);
                SetIfMissing("OrganicTreeSupportBottomZDistance", limits.OrganicTreeSupportBottomZDistance.DefaultValue, ref changed, ref profile);
                SetIfMissing("OrganicTreeInterfaceSupportInfillType", limits.OrganicTreeInterfaceSupportInfillType.DefaultValue, ref changed, ref profile);
                SetIfMissing("OrganicTreeSupportTopInterfaceSpacing", limits.OrganicTreeSupportTopInterfaceSpacing.DefaultValue, ref changed, ref profile);
                SetIfMissing("OrganicTreeSupportBottomInterfaceSpacing", limits.OrganicTreeSupportBottomInterfaceSpacing.DefaultValue, ref changed, ref profile);
                SetIfMissing("OrganicTreeSupportTopInterfaceLayerCount", limits.OrganicTreeSupportTopInterfaceLayerCount.DefaultValue, ref changed, ref profile);
                SetIfMissing("OrganicTreeSupportBottomInterfaceLayerCount", limits.OrganicTreeSupportBottomInterfaceLayerCount.DefaultValue, ref changed, ref profile);
                SetIfMissing("OrganicTreeSupportBranchAngle", limits.OrganicTreeSupportBranchAngle.DefaultValue, ref changed, ref profile);
                SetIfMissing("OrganicTreeSupportPreferredBranchAngle", limits.OrganicTreeSupportPreferredBranchAngle.DefaultValue, ref changed, ref profile);
                SetIfMissing("OrganicTreeSupportBranchDistance", limits.OrganicTreeSupportBranchDistance.DefaultValue, ref changed, ref profile);
                SetIfMissing("OrganicTreeSupportBranchDiameter", limits.OrganicTreeSupportBranchDiameter.DefaultValue, ref changed, ref profile);
                SetIfMissing("OrganicTreeSupportTipDiameter", limits.OrganicTreeSupportTipDiameter.DefaultValue, ref changed, ref profile);
                SetIfMissing("OrganicTreeSupportTopDensity", limits.OrganicTreeSupportTopDensity.DefaultValue, ref changed, ref profile);
                // Reads the snapshot, not the live profile, so a treeSupportMode that SetIfMissing
                // just added is not re-examined. Only an integer token of exactly 0 is replaced
                // with the default. A string, fraction, null or absent key fails TryGetValue or
                // the pattern and is left alone.
                if (originalFields["treeSupportMode"] is JsonValue treeSupportModeValue &&
                    treeSupportModeValue.TryGetValue<int>(out var treeSupportModeToken) &&
                    treeSupportModeToken == 0)
                {
                    profile["treeSupportMode"] = limits.TreeSupportMode.DefaultValue;
                    changed = true;
                }

                // An integer 0 stored as the tree-mode override is cleared to JSON null rather
                // than replaced with a default value.
                if (originalFields["treeSupportModeOver"] is JsonValue treeSupportModeOverValue &&
                    treeSupportModeOverValue.TryGetValue<int>(out var treeSupportModeOverToken) &&
                    treeSupportModeOverToken == 0)
                {
                    profile["treeSupportModeOver"] = null;
                    changed = true;
                }

                // These two checks only flag a change when a stored count differs from its limit
                // maximum. For example, if the maximum were 10 and the profile held 3, changed
                // would become true and the output would be re-serialized, with 3 unchanged.
                SetChangedIfDiffers("supportTopInterfaceLayerCount", limits.SupportTopInterfaceLayerCount.Max, ref changed, ref profile);
                SetChangedIfDiffers("organicTreeSupportTopInterfaceLayerCount", limits.OrganicTreeSupportTopInterfaceLayerCount.Max, ref changed, ref profile);
            }
        }

        // ToJsonString writes the whole root, including any properties outside the four profile
        // arrays, in compact form.
        return changed ? root.ToJsonString() : projectSettingsJson;
    }

    /// <summary>
    /// Writes the default under the key when the profile has no such key.
    /// </summary>
    private static void SetIfMissing(string key, JsonNode? value, ref bool changed, ref JsonObject profile)
    {
        // Presence is all that matters here: a key holding null or an out-of-range value is left
        // as is.
        if (profile.ContainsKey(key))
            return;
        // Writing the default marks the settings changed, which makes the caller re-serialize the
        // root.
        profile[key] = value;
        changed = true;
    }

    /// <summary>
    /// Copies the value of a legacy key, when the original profile holds it, under its new name.
    /// </summary>
    private static void MigrateLegacyPropertyIfPresent(string legacyKey, string key, ref bool changed, ref JsonObject profile, ref JsonObject originalFields)
    {
        // Reads the snapshot, so the copied value is the one the profile held before this pass
        // began.
        if (!originalFields.TryGetPropertyValue(legacyKey, out var value))
            return;
        // The clone is needed because a JsonNode can belong to only one parent, and attaching the
        // snapshot's own node would throw. A JSON null source writes null to the target key and
        // still sets changed.
        profile[key] = value?.DeepClone();
        changed = true;
    }

    /// <summary>
    /// Marks the settings changed when the key holds a number other than the given one.
    /// </summary>
    private static void SetChangedIfDiffers(string key, double value, ref bool changed, ref JsonObject profile)
    {
        // A missing key, a non-value node, a value that cannot be read as a double, or a number
        // equal to the given one leaves the flag untouched. This method never modifies the
        // profile.
        if (profile[key] is JsonValue stored && stored.TryGetValue<double>(out var number) && number != value)
            changed = true;
    }

    /// <summary>
    /// Returns a copy of the speedy profile through a with-expression; the input record is not
    /// modified. Zero values for extrusion multiplier, extrusion width and speed become limit
    /// defaults. Pattern, angle, angle step and extend ratio are kept as they are. Each null
    /// override is then filled from the resolved base value.
    /// </summary>
    private static SpeedyProfileDTO ApplyReplaceFiberPlasticSolidDefaults(SpeedyProfileDTO profile, ProfileLimits limits)
    {
        // The pattern is not checked for zero and is carried over unchanged, as are the angle,
        // step and extend ratio below.
        var defaultSolidType = profile.ReplaceFiberPlasticSolidInfillPattern;
        // Zero is treated as unset. For example, a multiplier of 0 with a null override sets both
        // the multiplier and its override to the limit default, while 0 with an override of 1.2
        // sets only the base to the default and keeps the 1.2.
        var extrusionRatio = profile.ReplaceFiberPlasticSolidExtrusionMultP == 0
            ? limits.ReplaceFiberPlasticSolidExtrusionMultP.DefaultValue
            : profile.ReplaceFiberPlasticSolidExtrusionMultP;
        var extrudingWidth = profile.ReplaceFiberPlasticSolidEWMM == 0
            ? limits.ReplaceFiberPlasticSolidEWMM.DefaultValue
            : profile.ReplaceFiberPlasticSolidEWMM;
        var speed = profile.ReplaceFiberPlasticSolidSpeed == 0
            ? limits.ReplaceFiberPlasticSolidSpeed.DefaultValue
            : profile.ReplaceFiberPlasticSolidSpeed;
        // A zero angle is a legitimate value here, so it is not replaced by a default.
        var infillAngle = profile.ReplaceFiberPlasticSolidInfillAngle;
        var infillAngleStep = profile.ReplaceFiberPlasticSolidInfillAngleStep;
        var infillExtendIntoPerimeterRatio = profile.ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatio;

        // Each override is filled from the already-resolved base value, so a defaulted base and
        // its previously null override end up equal.
        return profile with
        {
            ReplaceFiberPlasticSolidInfillPattern = defaultSolidType,
            ReplaceFiberPlasticSolidInfillPatternOver = profile.ReplaceFiberPlasticSolidInfillPatternOver ?? defaultSolidType,
            ReplaceFiberPlasticSolidExtrusionMultP = extrusionRatio,
            ReplaceFiberPlasticSolidExtrusionMultPOver = profile.ReplaceFiberPlasticSolidExtrusionMultPOver ?? extrusionRatio,
            ReplaceFiberPlasticSolidEWMM = extrudingWidth,
            ReplaceFiberPlasticSolidEWMMOver = profile.ReplaceFiberPlasticSolidEWMMOver ?? extrudingWidth,
            ReplaceFiberPlasticSolidSpeed = speed,
            ReplaceFiberPlasticSolidSpeedOver = profile.ReplaceFiberPlasticSolidSpeedOver ?? speed,
            ReplaceFiberPlasticSolidInfillAngle = infillAngle,
            ReplaceFiberPlasticSolidInfillAngleOver = profile.ReplaceFiberPlasticSolidInfillAngleOver ?? infillAngle,
            ReplaceFiberPlasticSolidInfillAngleStep = infillAngleStep,
            ReplaceFiberPlasticSolidInfillAngleStepOver = profile.ReplaceFiberPlasticSolidInfillAngleStepOver ?? infillAngleStep,
            ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatio = infillExtendIntoPerimeterRatio,
            ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatioOver = profile.ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatioOver ?? infillExtendIntoPerimeterRatio
        };
    }

    /// <summary>
    /// Returns a copy in which each compensation ratio that is exactly 0 becomes its limit default;
    /// non-zero ratios pass through.
    /// </summary>
    private static ReinForcedProfileDTO ApplyExtrusionCompensationDefaults(ReinForcedProfileDTO profile, ProfileLimits limits)
    {
        // Unlike the speedy helper, this one touches no override fields, and only these two ratios
        // are affected.
        return profile with
        {
            PlasticExtrusionCompensationRatio = profile.PlasticExtrusionCompensationRatio == 0
                ? limits.PlasticExtrusionCompensationRatio.DefaultValue
                : profile.PlasticExtrusionCompensationRatio,
            FiberExtrusionCompensationRatio = profile.FiberExtrusionCompensationRatio == 0
                ? limits.FiberExtrusionCompensationRatio.DefaultValue
                : profile.FiberExtrusionCompensationRatio
        };
    }
}
