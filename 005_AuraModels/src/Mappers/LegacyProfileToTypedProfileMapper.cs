/*
 * Converts a loosely typed Profile into one of three typed profile entities, chosen by its
 * PrintMode string. Map first validates the source's support settings, then picks and creates the
 * subtype. It copies public properties that match by name or JSON alias, using reflection, and
 * stamps the canonical print mode. Only then does it check the height-slowdown values on the
 * result, because those checks read the copied fields. A missing or unknown print mode throws
 * before anything is copied.
 */
using System.Reflection;
using Aura.Models.Entities;
using Aura.Models.Entities.TypedProfiles;
using Aura.Models.Limits;

namespace Aura.Models.Mappers
{
    /// <summary>
    /// Holds no state. Both Map overloads are virtual, so a subclass can override either
    /// conversion.
    /// </summary>
    public class LegacyProfileToTypedProfileMapper
    {
        public virtual ProfileBaseEntity Map(Profile profile)
        {
            ArgumentNullException.ThrowIfNull(profile);

            // Runs on the untyped source before any typed instance exists, so its checks see the
            // values as the legacy profile stores them.
            ProfileLimits.ValidateOwnedSupportSettings(profile);

            // Throws for a null, blank or unknown PrintMode. Matching is exact and case-sensitive,
            // so both "speedy" and " Speedy" are rejected.
            var typedProfile = CreateTypedProfile(profile.PrintMode);

            // If the typed entity has a writable PrintMode, the copy sets it from the source; the
            // next line overwrites it either way.
            CopyMatchingProperties(profile, typedProfile);

            typedProfile.PrintMode = GetCanonicalPrintMode(profile.PrintMode);

            // Must come after the copy, because the slowdown values on the new instance keep their
            // defaults until copied.
            ValidateHeightSlowdown(typedProfile);

            return typedProfile;
        }

        /// <summary>
        /// Maps the profiles one by one. The first profile that fails throws, and the call returns
        /// no list; a null element throws ArgumentNullException from the single-profile Map.
        /// </summary>
        public virtual List<ProfileBaseEntity> Map(IEnumerable<Profile> profiles)
        {
            ArgumentNullException.ThrowIfNull(profiles);

            return profiles.Select(Map).ToList();
        }

        private static ProfileBaseEntity CreateTypedProfile(string printMode)
        {
            // GetCanonicalPrintMode throws for everything outside the three names, so the last arm
            // is reached only if the two name lists differ.
            return GetCanonicalPrintMode(printMode) switch
            {
                "Speedy"     => new SpeedyProfileEntity(),
                "Fortified"  => new FortifiedProfileEntity(),
                "ReinForced" => new ReinForcedProfileEntity(),
                _            => throw new ArgumentOutOfRangeException(nameof(printMode), printMode, "Unsupported profile print mode.")
            };
        }

        private static void ValidateHeightSlowdown(ProfileBaseEntity profile)
        {
            // Only Speedy and ReinForced profiles get slowdown checks. A FortifiedProfileEntity
            // matches no case and passes through unchecked.
            switch (profile)
            {
                case SpeedyProfileEntity speedy:
                    // Passes the five regular slowdown values, then the five Over values, then the
                    // subtype's name.
                    ProfileLimits.ValidateHeightSlowdown(
                        speedy.EnableHeightSlowdown,
                        speedy.SlowdownStartHeight,
                        speedy.SlowdownStartSpeed,
                        speedy.SlowdownEndHeight,
                        speedy.SlowdownEndSpeed,
                        speedy.EnableHeightSlowdownOver,
                        speedy.SlowdownStartHeightOver,
                        speedy.SlowdownStartSpeedOver,
                        speedy.SlowdownEndHeightOver,
                        speedy.SlowdownEndSpeedOver,
                        nameof(SpeedyProfileEntity));
                    break;

                case ReinForcedProfileEntity reinForced:
                    ProfileLimits.ValidateHeightSlowdown(
                        reinForced.EnableHeightSlowdown,
                        reinForced.SlowdownStartHeight,
                        reinForced.SlowdownStartSpeed,
                        reinForced.SlowdownEndHeight,
                        reinForced.SlowdownEndSpeed,
                        reinForced.EnableHeightSlowdownOver,
                        reinForced.SlowdownStartHeightOver,
                        reinForced.SlowdownStartSpeedOver,
                        reinForced.SlowdownEndHeightOver,
                        reinForced.SlowdownEndSpeedOver,
                        nameof(ReinForcedProfileEntity));
                    break;
            }
        }

        private static string GetCanonicalPrintMode(string printMode)
        {
            // A blank or null mode throws ArgumentException, while a non-blank unknown mode falls
            // to the switch below and throws ArgumentOutOfRangeException.
            if (string.IsNullOrWhiteSpace(printMode))
                throw new ArgumentException("Profile PrintMode is required for typed profile conversion.", nameof(printMode));

            // Each arm returns the same string it matched, so this switch only acts as a gate and
            // never rewrites an accepted value.
            return printMode switch
            {
                "Speedy"     => "Speedy",
                "Fortified"  => "Fortified",
                "ReinForced" => "ReinForced",
                _            => throw new ArgumentOutOfRangeException(nameof(printMode), printMode, "Unsupported profile print mode.")
            };
        }

        /// <summary>
        /// Copies by exact property name, or by the JSON name the profile stores a property under
        /// (FLEWCoeff is stored as FlewCoeff); a source property is used only if the target
        /// property is writable and its type can take the source value. Duplicate names from hiding
        /// keep the first one reflection returns.
        /// </summary>
        private static void CopyMatchingProperties(Profile source, ProfileBaseEntity target)
        {
            // GroupBy runs before ToDictionary because a property hidden with new appears twice
            // under one name, and ToDictionary would throw on the duplicate key.
            var sourceProperties = source.GetType()
                .GetProperties(BindingFlags.Instance | BindingFlags.Public)
                .Where(property => property.CanRead)
                .GroupBy(property => property.Name, StringComparer.Ordinal)
                .Select(group => group.First())
                .ToDictionary(property => property.Name, StringComparer.Ordinal);
            // Iterates a ToList snapshot because TryAdd changes the dictionary, and changing it
            // while enumerating it would throw. TryAdd keeps an existing exact-name entry rather
            // than a JSON alias with the same key.
            foreach (var property in sourceProperties.Values.ToList())
                if (property.GetCustomAttribute<System.Text.Json.Serialization.JsonPropertyNameAttribute>() is { } json)
                    sourceProperties.TryAdd(json.Name, property);

            foreach (var targetProperty in target.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                if (!targetProperty.CanWrite ||
                    !sourceProperties.TryGetValue(targetProperty.Name, out var sourceProperty))
                    continue;

                // If the target's type cannot take the source's type, such as a decimal target for
                // a double source, the property is skipped silently and keeps its default.
                if (!targetProperty.PropertyType.IsAssignableFrom(sourceProperty.PropertyType))
                    continue;

                var value = sourceProperty.GetValue(source);
                // Values other than layer arrays are assigned as they are, so reference-typed
                // values end up shared by the source and the typed profile.
                targetProperty.SetValue(target, CloneValueIfNeeded(value));
            }
        }

        private static object? CloneValueIfNeeded(object? value)
        {
            // Builds a new array with a new element for each layer, so edits to the typed
            // profile's layers do not reach the source. A null array falls to the last arm and
            // stays null.
            return value switch
            {
                LayersAndFanSpeedsModel[] layers => layers
                    .Select(layer => new LayersAndFanSpeedsModel
                    {
                        LayerIndex = layer.LayerIndex,
                        AuxiliaryFanPowerPercentage = layer.AuxiliaryFanPowerPercentage,
                        ExhaustFanPowerPercentage = layer.ExhaustFanPowerPercentage
                    })
                    .ToArray(),
                _ => value
            };
        }
    }
}
