/*
 * Loads speedy, reinforced and fortified profile lists from JSON preset files found on disk. Each
 * public reader supplies a file name and a wrapper property name. ReadTypedProfiles finds the file
 * through ResolvePresetFilePath and parses it with ReadTypedFile. When no file is found, or the
 * file yields no profiles, the legacy Profiles.json is read and passed through
 * ProjectSettingsTypedProfileNormalizer, and the list matching the requested type is taken from
 * its result. Both formats get the same compatibility normalization and accept either a bare array
 * or an object that holds the array.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Aura.Models.DTO.Project;
using Aura.Models.DTO.Settings;
using Aura.Models.DTO.Settings.TypedProfiles;
using Aura.Models.Mappers;
using Aura.Models.Serialization;

namespace Aura.Monolith.Domain.Services.SettingServices
{
    public class TypedProfileTemplateReader
    {
        /// <summary>
        /// These deserializer settings match the JsonDocumentOptions used below for comments and
        /// trailing commas, so text that parses also deserializes; property names match regardless
        /// of case.
        /// </summary>
        private static readonly JsonSerializerOptions JsonOptions = new()
        {
            PropertyNameCaseInsensitive = true,
            ReadCommentHandling = JsonCommentHandling.Skip,
            AllowTrailingCommas = true
        };

        public virtual List<SpeedyProfileDTO> ReadSpeedyProfiles(bool includeLegacyFallback = true)
        {
            return ReadTypedProfiles<SpeedyProfileDTO>("SpeedyProfiles.json", "SpeedyProfiles", includeLegacyFallback);
        }

        public virtual List<ReinForcedProfileDTO> ReadReinForcedProfiles(bool includeLegacyFallback = true)
        {
            return ReadTypedProfiles<ReinForcedProfileDTO>("ReinForcedProfiles.json", "ReinForcedProfiles",
                includeLegacyFallback);
        }

        public virtual List<FortifiedProfileDTO> ReadFortifiedProfiles(bool includeLegacyFallback = true)
        {
            return ReadTypedProfiles<FortifiedProfileDTO>("FortifiedProfiles.json", "FortifiedProfiles",
                includeLegacyFallback);
        }

        private static List<TProfile> ReadTypedProfiles<TProfile>(string fileName, string propertyName,
            bool includeLegacyFallback) where TProfile : ProfileBaseDTO
        {
            var resolvedPath = ResolvePresetFilePath(fileName);
            if (resolvedPath != null)
            {
                var typed = ReadTypedFile<TProfile>(resolvedPath, propertyName);
                // An existing file that yields zero profiles is treated like a missing one and
                // falls through to the legacy path.
                if (typed.Count > 0) return typed;
            }

            // When the fallback is off, the caller gets an empty list rather than null.
            return includeLegacyFallback ? ReadTypedProfilesFromLegacyProfiles<TProfile>() : [];
        }

        private static List<TProfile> ReadTypedFile<TProfile>(string path, string propertyName)
            where TProfile : ProfileBaseDTO
        {
            // The text passes through NormalizeReadJson first and
            // NormalizeLegacyInterfaceUnitsReadJson second, before any parsing. Errors from
            // reading the file or from malformed JSON are not caught here.
            var json = SupportProfileJsonCompatibility.NormalizeLegacyInterfaceUnitsReadJson(
                SupportProfileJsonCompatibility.NormalizeReadJson(File.ReadAllText(path)));

            using var document = JsonDocument.Parse(json, new JsonDocumentOptions
            {
                AllowTrailingCommas = true,
                CommentHandling = JsonCommentHandling.Skip
            });

            // A root array is deserialized from the whole normalized text. A root object must hold
            // propertyName as an array, and that array's raw text is deserialized. Any other
            // shape, or a missing or non-array property, returns an empty list, as does a null
            // deserialization result.
            if (document.RootElement.ValueKind == JsonValueKind.Array)
                return JsonSerializer.Deserialize<List<TProfile>>(json, JsonOptions) ?? [];

            if (document.RootElement.ValueKind == JsonValueKind.Object)
                if (document.RootElement.TryGetProperty(propertyName, out var payload) &&
                    payload.ValueKind == JsonValueKind.Array)
                    return JsonSerializer.Deserialize<List<TProfile>>(payload.GetRawText(), JsonOptions) ?? [];

            return [];
        }

        private static List<TProfile> ReadTypedProfilesFromLegacyProfiles<TProfile>() where TProfile : ProfileBaseDTO
        {
            var legacyPath = ResolvePresetFilePath("Profiles.json");
            if (legacyPath == null) return [];

            var legacyProfiles = ReadLegacyProfiles(legacyPath);
            if (legacyProfiles.Count == 0) return [];

            // Only Profiles is filled: the typed lists are null and the other collections are
            // empty, so the normalizer's three typed lists can be built only from the legacy
            // profiles.
            var projectSettings = new ProjectSettingsDTO(
                Plastics: Enumerable.Empty<PlasticDTO>(),
                Composites: Enumerable.Empty<CompositeDTO>(),
                ExtruderPs: Enumerable.Empty<ExtruderPDTO>(),
                ExtruderCs: Enumerable.Empty<ExtruderCDTO>(),
                Slots: Enumerable.Empty<SlotDTO>(),
                Printers: Enumerable.Empty<PrinterDTO>(),
                Profiles: legacyProfiles,
                ProfileMaterials: Enumerable.Empty<ProfileMaterialDTO>(),
                ProfileGroups: Enumerable.Empty<ProfileGroupDTO>(),
                SettingSets: Enumerable.Empty<SettingSetDTO>(),
                SlotExtruderMaterials: Enumerable.Empty<SlotExtruderMaterialEntityDTO>(),
                SpeedyProfiles: null,
                ReinForcedProfiles: null,
                FortifiedProfiles: null);

            var normalized = new ProjectSettingsTypedProfileNormalizer().Normalize(projectSettings, true);
            // The list is picked by comparing TProfile with each concrete type. A null list
            // becomes empty, and any other ProfileBaseDTO subtype gets an empty list.
            return typeof(TProfile) switch
            {
                var type when type == typeof(SpeedyProfileDTO) => (normalized.SpeedyProfiles ??
                                                                   Enumerable.Empty<SpeedyProfileDTO>())
                    .Cast<TProfile>().ToList(),
                var type when type == typeof(ReinForcedProfileDTO) => (normalized.ReinForcedProfiles ??
                                                                       Enumerable.Empty<ReinForcedProfileDTO>())
                    .Cast<TProfile>().ToList(),
                var type when type == typeof(FortifiedProfileDTO) => (normalized.FortifiedProfiles ??
                                                                      Enumerable.Empty<FortifiedProfileDTO>())
                    .Cast<TProfile>().ToList(),
                _ => []
            };
        }

        /// <summary>
        /// Uses the same parsing rules as ReadTypedFile, but the wrapper property is always
        /// Profiles and the items deserialize as ProfileDTO.
        /// </summary>
        private static List<ProfileDTO> ReadLegacyProfiles(string path)
        {
            var json = SupportProfileJsonCompatibility.NormalizeLegacyInterfaceUnitsReadJson(
                SupportProfileJsonCompatibility.NormalizeReadJson(File.ReadAllText(path)));
            using var document = JsonDocument.Parse(json, new JsonDocumentOptions
            {
                AllowTrailingCommas = true,
                CommentHandling = JsonCommentHandling.Skip
            });
            if (document.RootElement.ValueKind == JsonValueKind.Array)
                return JsonSerializer.Deserialize<List<ProfileDTO>>(json, JsonOptions) ?? [];
            if (document.RootElement.ValueKind == JsonValueKind.Object)
                if (document.RootElement.TryGetProperty("Profiles", out var profilesElement) &&
                    profilesElement.ValueKind == JsonValueKind.Array)
                    return JsonSerializer.Deserialize<List<ProfileDTO>>(profilesElement.GetRawText(), JsonOptions) ?? [];

            return [];
        }

        private static string ResolvePresetFilePath(string fileName)
        {
            // Returns the first existing file in directory order, or null when no directory holds
            // it.
            foreach (var directory in ResolvePresetDirectories())
            {
                var path = Path.Combine(directory, fileName);
                if (File.Exists(path)) return path;
            }

            return null;
        }

        /// <summary>
        /// Yields lazily, so the search stops at the first hit and the environment variable is read
        /// when enumeration starts. With ELECTRON_USER_DATA unset, the first path tried is the base
        /// directory's UserData/Default/Presets and the last is the current working directory.
        /// </summary>
        private static IEnumerable<string> ResolvePresetDirectories()
        {
            var electronDataPath = Environment.GetEnvironmentVariable("ELECTRON_USER_DATA");
            // A set, non-blank ELECTRON_USER_DATA puts its three locations ahead of the
            // application base directory.
            if (!string.IsNullOrWhiteSpace(electronDataPath))
            {
                yield return Path.Combine(electronDataPath, "UserData", "Default", "Presets");
                yield return Path.Combine(electronDataPath, "Templates", "Presets");
                yield return electronDataPath;
            }

            yield return Path.Combine(AppContext.BaseDirectory, "UserData", "Default", "Presets");
            yield return Path.Combine(AppContext.BaseDirectory, "Templates", "Presets");
            yield return AppContext.BaseDirectory;
            yield return Directory.GetCurrentDirectory();
        }
    }
}
