using Aura2.Aura.Models.Enums;
using Aura2.Aura.Util.Extensions;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Models;
using System;
using System.Linq;
using System.Reflection;
using ProfileEdition = Aura2.Aura.Models.Enums.Edition;

namespace Aura.Models.Limits
{
    /// <summary>
    /// Defines the valid ranges and default values for print profile settings.
    /// This class is used to validate profile parameters before printing commences,
    /// ensuring all settings are within safe and supported ranges.
    /// </summary>
    public class ProfileLimits
    {
        /// <summary>
        /// The slowdown defaults must satisfy start height &lt; end height (0 &lt; 400). Otherwise
        /// enabling the slowdown with default heights would fail ValidateHeightSlowdown.
        /// </summary>
        public const bool DefaultEnableHeightSlowdown = false;
        public const double DefaultSlowdownStartHeight = 0;
        public const double DefaultSlowdownStartSpeed = 1000;
        public const double DefaultSlowdownEndHeight = 400;
        public const double DefaultSlowdownEndSpeed = 1000;
        /// <summary>
        /// These bounds are shared by the start and end values and by their overrides, both in the
        /// slowdown properties below and in ValidateHeightSlowdown.
        /// </summary>
        public const double MinimumSlowdownHeight = 0;
        public const double MaximumSlowdownHeight = 1_000_000;
        public const double MinimumSlowdownSpeed = 1;
        public const double MaximumSlowdownSpeed = 2000;

        /// <summary>
        /// A null support type is treated as Tree before the delegated check runs.
        /// </summary>
        public static void ValidateClassicSupportFlows(
            bool generateSupport, int? supportType, double referenceLayerHeight,
            double supportWidth, double interfaceWidth,
            bool generateTopInterface, int topInterfaceLayers,
            bool generateBottomInterface, int bottomInterfaceLayers)
        {
            ClassicSupportFlowValidator.Validate(
                generateSupport,
                (SupportType)(supportType ?? (int)SupportType.TREE),
                referenceLayerHeight,supportWidth,
                interfaceWidth,            generateTopInterface, topInterfaceLayers,
                generateBottomInterface,       bottomInterfaceLayers);
        }

        /// <summary>
        /// Accepts exactly 1, 2 or 3, matching the [1, 3] range of ClassicSupportMode. It returns
        /// the value unchanged so that callers can validate inline.
        /// </summary>
        public static int ValidateClassicSupportMode(
            int mode)
        {
            if (mode < 1 ||
                mode > 3)
            {
                throw new ArgumentOutOfRangeException(
                    nameof(mode), mode,
                    "Classic support mode must be Automatic (1), "
                    + "Manual (2), or Hybrid (3).");
            }
            return mode;
        }

        /// <summary>
        /// Every value is range-checked first, so an error names the exact offending field (prefix
        /// + field name) before any cross-field rule runs. Overrides are optional: a null override
        /// is skipped here and later means "inherit".
        /// </summary>
        public static void ValidateHeightSlowdown(
            bool enabled, double startHeight, double startSpeed,
            double endHeight, double endSpeed,
            bool? enabledOver, double? startHeightOver,
            double? startSpeedOver, double? endHeightOver,
            double? endSpeedOver, string parameterPrefix)
        {
            ValidateFiniteRange(
                startHeight, MinimumSlowdownHeight, MaximumSlowdownHeight,
                parameterPrefix + ".SlowdownStartHeight");
            ValidateFiniteRange(
                startSpeed, MinimumSlowdownSpeed, MaximumSlowdownSpeed,
                parameterPrefix + ".SlowdownStartSpeed");
            ValidateFiniteRange(
                endHeight, MinimumSlowdownHeight, MaximumSlowdownHeight,
                parameterPrefix + ".SlowdownEndHeight");
            ValidateFiniteRange(
                endSpeed, MinimumSlowdownSpeed, MaximumSlowdownSpeed,
                parameterPrefix + ".SlowdownEndSpeed");
            ValidateOptionalFiniteRange(
                startHeightOver, MinimumSlowdownHeight,
                MaximumSlowdownHeight,
                parameterPrefix + ".SlowdownStartHeightOver");
            ValidateOptionalFiniteRange(
                startSpeedOver, MinimumSlowdownSpeed,
                MaximumSlowdownSpeed,
                parameterPrefix + ".SlowdownStartSpeedOver");
            ValidateOptionalFiniteRange(
                endHeightOver, MinimumSlowdownHeight,
                MaximumSlowdownHeight,
                parameterPrefix + ".SlowdownEndHeightOver");
            ValidateOptionalFiniteRange(
                endSpeedOver, MinimumSlowdownSpeed,
                MaximumSlowdownSpeed,
                parameterPrefix + ".SlowdownEndSpeedOver");

            // Equal heights are rejected (>=), because a slowdown band needs a positive length.
            // With the defaults 0 and 400 the check passes.
            if (enabled && startHeight >= endHeight)
            {
                throw new ArgumentException(
                    "SlowdownStartHeight must be less than "
                    + "SlowdownEndHeight when height slowdown is enabled.",
                    parameterPrefix);
            }

            // The effective check runs even when the base setting is disabled, because an override
            // can enable it. For example, base disabled with start 500 and end 400 passes the
            // first check, but enabledOver = true then fails here.
            bool effectiveEnabled = enabledOver ?? enabled;
            double effectiveStartHeight =
                startHeightOver ?? startHeight;
            double effectiveEndHeight =
                endHeightOver ?? endHeight;
            if (effectiveEnabled &&
                effectiveStartHeight >= effectiveEndHeight)
            {
                throw new ArgumentException(
                    "The effective SlowdownStartHeight must be "
                    + "less than the effective SlowdownEndHeight when "
                    + "height slowdown is enabled.",
                    parameterPrefix);
            }
        }

        /// <summary>
        /// Unlike the slowdown heights, equal minimum and maximum layer heights are allowed (the
        /// test is &gt;, not &gt;=). The base pair is checked first, then the pair with overrides
        /// merged in field by field.
        /// </summary>
        public static void ValidateClassicSupportLayerHeights(
            bool useIndependentLayerHeight,
            double minimumLayerHeight, double maximumLayerHeight,
            bool? useIndependentLayerHeightOver,
            double? minimumLayerHeightOver,
            double? maximumLayerHeightOver,
            string parameterPrefix)
        {
            if (useIndependentLayerHeight &&
                minimumLayerHeight > maximumLayerHeight)
            {
                throw new ArgumentException(
                    "ClassicSupportMinLayerHeight must not exceed "
                    + "ClassicSupportMaxLayerHeight when independent "
                    + "support layer height is enabled.",
                    parameterPrefix);
            }

            // Each effective value falls back to its base value independently. An override of only
            // the minimum is therefore compared against the base maximum.
            bool effectiveEnabled =
                useIndependentLayerHeightOver ?? useIndependentLayerHeight;
            double effectiveMinimum =
                minimumLayerHeightOver ?? minimumLayerHeight;
            double effectiveMaximum =
                maximumLayerHeightOver ?? maximumLayerHeight;
            if (effectiveEnabled && effectiveMinimum > effectiveMaximum)
            {
                throw new ArgumentException(
                    "The effective ClassicSupportMinLayerHeight must not "
                    + "exceed ClassicSupportMaxLayerHeight when "
                    + "independent support layer height is enabled.",
                    parameterPrefix);
            }
        }

        /// <summary>
        /// Validates whether a tree-support configuration uses supported
        /// and internally consistent independent layer-height inputs.
        /// </summary>
        public static void ValidateTreeSupportLayerHeights(
            bool useIndependentLayerHeight,
            double minimumLayerHeight, double maximumLayerHeight,
            bool? useIndependentLayerHeightOver,
            double? minimumLayerHeightOver,
            double? maximumLayerHeightOver,
            string parameterPrefix)
        {
            if (useIndependentLayerHeight &&
                minimumLayerHeight > maximumLayerHeight)
            {
                throw new ArgumentException(
                    "TreeSupportMinLayerHeight must not exceed "
                    + "TreeSupportMaxLayerHeight when independent "
                    + "support layer height is enabled.",
                    parameterPrefix);
            }

            // The same field-by-field override merge as the classic check, so a partial override
            // is compared against the untouched base value.
            bool effectiveEnabled =
                useIndependentLayerHeightOver ?? useIndependentLayerHeight;
            double effectiveMinimum =
                minimumLayerHeightOver ?? minimumLayerHeight;
            double effectiveMaximum =
                maximumLayerHeightOver ?? maximumLayerHeight;
            if (effectiveEnabled && effectiveMinimum > effectiveMaximum)
            {
                throw new ArgumentException(
                    "The effective TreeSupportMinLayerHeight must not "
                    + "exceed TreeSupportMaxLayerHeight when independent "
                    + "support layer height is enabled.",
                    parameterPrefix);
            }
        }

        /// <summary>
        /// Resets out-of-range profile values to their defaults and validates
        /// the support settings owned by this class.
        /// </summary>
        public static void ValidateOwnedSupportSettings(
            object profile)
        {
            ArgumentNullException.ThrowIfNull(profile);
            // A throwaway instance supplies the ranges and defaults that the reflection loop below
            // reads back. Its own values are never changed.
            ProfileLimits limits = new ProfileLimits();
            Type profileType = profile.GetType();

            // Only public properties of ProfileLimits are visited, so the Default/Minimum/Maximum
            // constants above take no part. A profile property is matched purely by name, so
            // renaming a limit here silently stops its check unless the profile property is
            // renamed too.
            foreach (PropertyInfo property in
                     typeof(ProfileLimits).GetProperties())
            {
                // Limits typed ValueInfo<bool>, ValueInfo<string> or enum fall through both
                // branches below and are never reset. Only ValueInfoLimit<double> and
                // ValueInfoLimit<int> are enforced here.
                object? limitInfo = property.GetValue(limits);
                // Each limit guards two profile properties: the base value (empty suffix) and its
                // optional override (name + "Over"). For example, SupportEWMM and SupportEWMMOver
                // are both checked against [0.01, 2].
                foreach (string suffix in new[]
                         { string.Empty, "Over" })
                {
                    string name = property.Name + suffix;
                    object? value = profileType.GetProperty(name)
                        ?.GetValue(profile);
                    // A null means the profile has no such property or the override is unset.
                    // Neither is an error, and an unset override must stay null so that the base
                    // value keeps applying.
                    if (value == null)
                    {
                        continue;
                    }
                    // A boxed double? holding a value unboxes as double, so nullable override
                    // properties match this pattern as well. A value of another numeric type, such
                    // as a float, does not match and is left untouched.
                    if (limitInfo is ValueInfoLimit<double> doubleInfo &&
                        value is double doubleValue)
                    {
                        // The NaN and infinity test must come first: NaN fails every ordered
                        // comparison, so the Min/Max tests alone would let it through. For
                        // example, NaN for BrimEWMM is replaced by 0.4.
                        if (!double.IsFinite(doubleValue) ||
                            doubleValue < doubleInfo.Min ||
                            doubleValue > doubleInfo.Max)
                        {
                            // An out-of-range value is repaired rather than rejected. An override
                            // that is out of range is replaced by the base default, not cleared
                            // back to null.
                            profileType.GetProperty(name)?.SetValue(
                                profile, doubleInfo.DefaultValue);
                            // Skips the range assertion after a reset, because the default is
                            // assumed to lie inside [Min, Max].
                            continue;
                        }
                        // This is reached only when the value already passed the same finite and
                        // closed-range test above. It therefore repeats that rule rather than
                        // adding a new one.
                        ValidateFiniteRange(
                            doubleValue, doubleInfo.Min,
                            doubleInfo.Max, name);
                    }
                    else if (limitInfo is ValueInfoLimit<int>
                                 intInfo && value is int intValue &&
                             (intValue < intInfo.Min ||
                              intValue > intInfo.Max))
                    {
                        profileType.GetProperty(name)?.SetValue(
                            profile, intInfo.DefaultValue);
                    }
                }
            }

            // This runs after the reset loop, so the consistency check sees the repaired heights
            // rather than the raw ones. Swapping the two steps would reject profiles that the
            // reset would otherwise have fixed.
            bool hybridIndependent =
                Read(
                    "HybridSupportUseIndependentLayerHeight",
                    limits.HybridSupportUseIndependentLayerHeight
                        .DefaultValue);
            double hybridMinimum =
                Read(
                    "HybridSupportMinLayerHeight",
                    limits.HybridSupportMinLayerHeight.DefaultValue);
            double hybridMaximum =
                Read(
                    "HybridSupportMaxLayerHeight",
                    limits.HybridSupportMaxLayerHeight.DefaultValue);
            // Passes the base values plus the raw "Over" values. A null override means "inherit
            // the base value" inside ValidateHybridSupportLayerHeights.
            ValidateHybridSupportLayerHeights(
                hybridIndependent,
                hybridMinimum,hybridMaximum,
                ReadNullableProperty<bool>(
                    "HybridSupportUseIndependentLayerHeight"),
                ReadNullableProperty<double>(
                    "HybridSupportMinLayerHeight"),
                ReadNullableProperty<double>(
                    "HybridSupportMaxLayerHeight"),
                "profile");
            // The first pass checks the base settings and the second checks the effective settings
            // with overrides applied. Both must pass, because either set may be the one that is
            // printed.
            ValidateIndependentSupportLayerHeightFlows(profile);
            ValidateIndependentSupportLayerHeightFlows(profile, true);

            // Falls back to the limit default when the property is missing or holds another type,
            // so a profile that lacks a setting is judged by the default value.
            T Read<T>(
                string name, T defaultValue)
            {
                object? value = profileType
                    .GetProperty(name)?.GetValue(profile);
                return value is T typed ? typed : defaultValue;
            }

            // Reads only the "Over" twin. It returns null when the override is missing, unset or
            // of another type, which the callers treat as "use the base value".
            T? ReadNullableProperty<T>(
                string name) where T : struct
            {
                object? value = profileType
                    .GetProperty(name + "Over")?.GetValue(profile);
                return value is T typed ? typed : null;
            }
        }

        /// <summary>
        /// Validates the independent support layer heights and the support
        /// extrusion widths of the active support mode, optionally using
        /// the override values of the profile.
        /// </summary>
        public static void
            ValidateIndependentSupportLayerHeightFlows(
            object profile, bool useOverrides = false)
        {
            ArgumentNullException.ThrowIfNull(profile);
            Type profileType = profile.GetType();
            ProfileLimits limits = new ProfileLimits();

            // Lookup order: the override (only when useOverrides is set and it is non-null), then
            // the base profile value, then the ProfileLimits default. Every name passed in must
            // exist as a ProfileLimits property that has a DefaultValue, or this throws.
            object Value(string name)
            {
                if (useOverrides &&
                    profileType.GetProperty(name + "Over")?.GetValue(profile)
                    is object overrideValue)
                {
                    return overrideValue;
                }
                if (profileType.GetProperty(name)?.GetValue(profile)
                    is object value)
                {
                    return value;
                }
                // This path is reached when the profile lacks the property or holds null. In that
                // case the default stands in for the value.
                object info = typeof(ProfileLimits)
                    .GetProperty(name)!.GetValue(limits)!;
                return info.GetType().GetProperty("DefaultValue")!
                    .GetValue(info)!;
            }

            // Reports whichever property actually supplied the value, so an error points at the
            // override when the override was the one used.
            string PropertyName(string name)
            {
                if (!useOverrides ||
                    profileType.GetProperty(name + "Over")?.GetValue(profile)
                    == null)
                {
                    return name;
                }
                return name + "Over";
            }

            if (!(bool)Value("GenerateSupport"))
            {
                return;
            }

            // CurrentSupportType is stored as an int and cast to the enum. Values outside Normal
            // and Tree end the check early.
            var supportType = (SupportType)(int)Value(
                "CurrentSupportType");
            string modeName;
            bool roundHeight;
            // Normal support converts heights without rounding. Tree and hybrid styles use the
            // rounding conversion (roundHeight below).
            if (supportType == SupportType.NORMAL)
            {
                modeName = "ClassicSupport";
                roundHeight = false;
            }
            else if (supportType == SupportType.TREE)
            {
                var style = (TreeSupportStyle)(int)Value(
                    "CurrentTreeSupportStyle");
                // The Normal and Organic tree styles share the TreeSupport settings. Hybrid uses
                // its own HybridSupport settings, and any other style produces an empty name and
                // skips validation.
                modeName = style is TreeSupportStyle.Normal or
                    TreeSupportStyle.ORGANIC ? "TreeSupport" :
                    (style == TreeSupportStyle.HYBRID ? "HybridSupport" :
                    string.Empty);
                if (modeName.Length == 0) return;
                roundHeight = true;
            }
            else return;

            if (!(bool)Value(modeName + "UseIndependentLayerHeight"))
            {
                return;
            }

            // The names are built from the mode prefix. For example, modeName "TreeSupport" reads
            // TreeSupportMinLayerHeight and TreeSupportMaxLayerHeight.
            string minimumName = modeName + "MinLayerHeight";
            string maximumName = modeName + "MaxLayerHeight";
            // Both heights are converted before the comparison, so a non-positive or unconvertible
            // height is reported as a range error before any ordering error.
            int minimumUM = ConvertHeightToUM(minimumName);
            int maximumUM = ConvertHeightToUM(maximumName);
            // The order is checked both in mm and in converted micrometres, so it must hold in
            // both units. Equal values pass.
            if ((double)Value(minimumName) >
                (double)Value(maximumName) ||
                minimumUM > maximumUM)
            {
                throw new ArgumentException(
                    PropertyName(minimumName) + " must not exceed " +
                    PropertyName(maximumName) + ".",
                    PropertyName(minimumName));
            }
            // The support line width is always checked against the maximum height. The interface
            // width is checked only further down, when interface layers exist.
            ValidateSupportExtrusionWidth("SupportEWMM");
            bool hybrid = modeName == "HybridSupport";
            // Hybrid mode reads its own interface switches and counts. The classic and tree modes
            // share the generic GenerateSupport* and Support*LayerCount settings.
            bool generateTop = (bool)Value(hybrid
                ? "HybridSupportGenerateTopInterface"
                : "GenerateSupportTopInterface");
            bool generateBottom = (bool)Value(hybrid
                ? "HybridSupportGenerateBottomInterface"
                : "GenerateSupportBottomInterface");
            // When interface generation is off, the count is forced to 0 whatever the stored count
            // is, so a disabled interface never triggers the width check.
            int topLayers = generateTop
                ? (int)Value(hybrid
                    ? "HybridSupportTopInterfaceLayerCount"
                    : "SupportTopInterfaceLayerCount")
                : 0;
            int bottomLayers = generateBottom
                ? (int)Value(hybrid
                    ? "HybridSupportBottomInterfaceLayerCount"
                    : "SupportBottomInterfaceLayerCount")
                : 0;
            // A bottom count of -1 means "match top". For example, with top = 2 and bottom = -1,
            // bottomLayers becomes 2. When the bottom interface is disabled it stays 0 and never
            // reaches this branch.
            if (bottomLayers == -1)
            {
                bottomLayers = topLayers;
            }
            // The interface width matters only if at least one top or bottom interface layer is
            // produced.
            if (topLayers > 0 || bottomLayers > 0)
            {
                ValidateSupportExtrusionWidth("SupportInterfaceEWMM");
            }

            // Converts a layer height to whole micrometres. For example, 0.28 mm becomes 280 µm,
            // which is the value the spacing formula below uses as maximumUM.
            int ConvertHeightToUM(string name)
            {
                double mm = (double)Value(name);
                // Zero and negative values are rejected here, and so are NaN and infinity. This
                // runs before conversion, so the conversion never sees them.
                if (!double.IsFinite(mm) || mm <= 0)
                {
                    throw new ArgumentOutOfRangeException(
                        PropertyName(name), mm,
                        "Independent support layer height must be "
                        + "finite and positive.");
                }
                double converted = roundHeight
                    ? UnitConversion.RoundMMToUM(mm)
                    : UnitConversion.MMToUM(mm);
                // Guards the int cast: a converted value above int.MaxValue would make the checked
                // cast below throw OverflowException instead of a range error that names the
                // property.
                if (!double.IsFinite(converted) ||
                    converted > int.MaxValue)
                {
                    throw new ArgumentOutOfRangeException(
                        PropertyName(name), mm,
                        "Independent support layer height exceeds "
                        + "the supported micrometre range.");
                }
                int result = checked((int)converted);
                // A tiny positive height can still convert to 0 µm. This catches it, so that later
                // steps always get a height of at least 1 µm.
                if (result <= 0)
                {
                    throw new ArgumentOutOfRangeException(
                        PropertyName(name), mm,
                        "Independent support layer height must remain "
                        + "positive after micrometre conversion.");
                }
                return result;
            }

            // The width in mm must be either 0 (automatic width, skipped entirely) or finite and
            // positive, and it must leave positive line spacing at the current maximum layer
            // height.
            void ValidateSupportExtrusionWidth(string name)
            {
                double mm = (double)Value(name);
                // 0 means automatic width, so there is no explicit width to check against the
                // layer height.
                if (mm == 0)
                {
                    return;
                }
                if (!double.IsFinite(mm) || mm < 0)
                {
                    throw new ArgumentOutOfRangeException(
                        PropertyName(name), mm,
                        "Support extrusion width must be finite and "
                        + "positive, or zero for automatic width.");
                }
                double extrusionUM = UnitConversion.MMToUM(mm);
                // The same int-range guard as for the heights, so the checked cast cannot
                // overflow.
                if (!double.IsFinite(extrusionUM) ||
                    extrusionUM > int.MaxValue)
                {
                    throw new ArgumentOutOfRangeException(
                        PropertyName(name), mm,
                        "Support extrusion width exceeds the supported "
                        + "micrometre range.");
                }
                int extrusion = checked((int)extrusionUM);
                // spacing = width − maxHeight × (1 − π/4), where 1 − π/4 ≈ 0.2146. For example, a
                // 400 µm width with a 280 µm maximum gives 400 − 60.1 ≈ 339.9, which is positive.
                // With a 2 mm (2000 µm) maximum the subtracted term is ≈ 429.2, so a 0.4 mm width
                // fails.
                double spacing = extrusion - maximumUM *
                    (1.0 - System.Math.PI / 4.0);
                // extrusion can round to 0 µm for a very small positive width in mm. That case is
                // rejected together with non-positive spacing.
                if (extrusion <= 0 || spacing <= 0)
                {
                    throw new ArgumentException(
                        $"{PropertyName(name)} ({mm} mm) and " +
                        $"{PropertyName(maximumName)} " +
                        $"({Value(maximumName)} mm) produce non-positive "
                        + "support line spacing after micrometre "
                        + "conversion. Reduce the independent maximum "
                        + "layer height or increase this extrusion width.",
                        PropertyName(maximumName));
                }
            }
        }

        /// <summary>
        /// Validates whether the profile configuration allows the
        /// independent hybrid support height to be applied safely.
        /// </summary>
        public static void ValidateHybridSupportLayerHeights(
            bool useIndependentLayerHeight,
            double minimumLayerHeight, double maximumLayerHeight,
            bool? useIndependentLayerHeightOver,
            double? minimumLayerHeightOver,
            double? maximumLayerHeightOver,
            string parameterPrefix)
        {
            if (useIndependentLayerHeight &&
                minimumLayerHeight > maximumLayerHeight)
            {
                throw new ArgumentException(
                    "HybridSupportMinLayerHeight must not exceed "
                    + "HybridSupportMaxLayerHeight when independent "
                    + "support layer height is enabled.",
                    parameterPrefix);
            }

            bool effectiveEnabled =
                useIndependentLayerHeightOver ?? useIndependentLayerHeight;
            double effectiveMinimum =
                minimumLayerHeightOver ?? minimumLayerHeight;
            double effectiveMaximum =
                maximumLayerHeightOver ?? maximumLayerHeight;
            if (effectiveEnabled && effectiveMinimum > effectiveMaximum)
            {
                throw new ArgumentException(
                    "The effective HybridSupportMinLayerHeight must not "
                    + "exceed HybridSupportMaxLayerHeight when independent "
                    + "support layer height is enabled.",
                    parameterPrefix);
            }
        }


        /// <summary>
        /// A null value means "not set" and is accepted without a check. Any present value must
        /// meet the same finite, closed-range rule as a required value.
        /// </summary>
        private static void ValidateOptionalFiniteRange(
            double? value, double minimum, double maximum,
            string parameterName)
        {
            if (value != null)
            {
                ValidateFiniteRange(
                    value.Value, minimum, maximum, parameterName);
            }
        }

        /// <summary>
        /// The bounds are inclusive: both minimum and maximum pass. IsFinite must be tested because
        /// NaN compares false against both bounds and would otherwise slip through.
        /// </summary>
        private static void ValidateFiniteRange(
            double value, double minimum,
            double maximum, string parameterName)
        {
            if (!double.IsFinite(value) ||
                value < minimum || value > maximum)
            {
                throw new ArgumentOutOfRangeException(
                    parameterName, value,
                    $"Value must be finite and within the closed interval "
                    + $"[{minimum}, {maximum}].");
            }
        }

        // --- Wipe Nozzle ---
        /// <summary>Wipe speed as a percentage of print speed. Range [0, 100].</summary>
        public ValueInfoLimit<double> WipeSpeedPercent { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 80, 0, 100);

        /// <summary>When true, wipe speed is derived from the current print speed rather than using the fixed percentage.</summary>
        public ValueInfo<bool> UseCurrentPrintSpeedForWipe { get; set; } = new ValueInfo<bool>(ProfileEdition.Universal, true);

        // --- General ---
        /// <summary>Printer edition compatibility of the profile.</summary>
        public ValueInfo<Edition> Edition { get; set; } = new ValueInfo<Edition>(ProfileEdition.Universal, ProfileEdition.Universal);

        /// <summary>Human-readable name of the print profile.</summary>
        public ValueInfo<string> Name { get; set; } = new ValueInfo<string>(ProfileEdition.All, "Profile");

        /// <summary>When true, this profile applies to all printer models.</summary>
        public ValueInfo<bool> IsUniversal { get; set; } = new ValueInfo<bool>(ProfileEdition.Universal, true);

        // --- Brim ---
        /// <summary>When true, a brim (ring of material around the part base to improve adhesion) is generated.</summary>
        public ValueInfo<bool> GenerateBrim { get; set; } = new ValueInfo<bool>(ProfileEdition.All, true);

        /// <summary>When true, brim is also generated inside holes.</summary>
        public ValueInfo<bool> GenerateBrimInHoles { get; set; } = new ValueInfo<bool>(ProfileEdition.All, false);

        /// <summary>Line width multiplier for brim layers. Range [0.1, 2].</summary>
        public ValueInfoLimit<double> BrimEWCoeff { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 1.3, 0.1, 2);

        /// <summary>Absolute extrusion line width for brim in mm. Range [0.01, 2].</summary>
        public ValueInfoLimit<double> BrimEWMM { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 0.4, 0.01, 2);

        /// <summary>Plastic flow (extrusion rate) multiplier for brim. Range [0.1, 10].</summary>
        public ValueInfoLimit<double> BrimExtrusionMultP { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 1, 0.1, 10);

        /// <summary>Number of brim loop passes around the part.</summary>
        public ValueInfoLimit<int> BrimLoops { get; set; } = new ValueInfoLimit<int>(ProfileEdition.Diagnostic, 10, 0, 100);

        /// <summary>Distance in mm between the brim and the nearest part contour. Set to 0 to touch directly.</summary>
        public ValueInfoLimit<double> BrimDistanceToPart { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Diagnostic, 0, 0, 100000);

        // --- Cellular fiber infill ---
        /// <summary>Line width multiplier for cellular fiber infill. Range [0.1, 100].</summary>
        public ValueInfoLimit<double> InfillFCellularEW { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 0.78, 0.1, 100);

        /// <summary>Absolute extrusion line width for cellular fiber infill in mm. Range [0.01, 2].</summary>
        public ValueInfoLimit<double> InfillFCellularEWMM { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 0.68, 0.01, 2);

        /// <summary>Fiber extrusion feed percentage for the cellular print state. Range [1, 100].</summary>
        public ValueInfoLimit<double> InfillFCellularExtrusionFPercent { get; set; } = new ValueInfoLimit<double>(
            ProfileEdition.Universal, 80.0, 1.0, 100.0);

        /// <summary>Fiber speed multiplier for the cellular print state. Range [0.1, 10].</summary>
        public ValueInfoLimit<double> InfillFCellularSpeedCoeff { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 1, 0.1, 10);

        /// <summary>Minimum fiber segment length for the cellular print state in mm. Range [0.1, 100000].</summary>
        public ValueInfoLimit<double> InfillFCellularMinSegmentLength { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 10, 0.1, 100000);

        /// <summary>Distance by which cellular infill extends into the perimeters in mm. Range [-4, 4].</summary>
        public ValueInfoLimit<double> InfillFCellularExtendIntoPerimeters { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 0, -4, 4);

        // --- Plastic cellular infill ---
        /// <summary>Plastic extrusion multiplier for the cellular print state. Range [0.1, 2].</summary>
        public ValueInfoLimit<double> InfillPCellularExtrusionMultP { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 1, 0.1, 2);

        /// <summary>Line width multiplier for plastic cellular fill-area tracks. Range [0.1, 10].</summary>
        public ValueInfoLimit<double> InfillPCellularEWCoeff { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 1.2, 0.1, 10);

        /// <summary>Absolute extrusion line width for plastic cellular fill-area tracks in mm. Range [0.01, 2].</summary>
        public ValueInfoLimit<double> InfillPCellularEWMM { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 0.4, 0.01, 2);

        /// <summary>Pattern family for the plastic cellular print state.</summary>
        public ValueInfo<InfillType> InfillPCellularFillType { get; set; } =
            new(ProfileEdition.Diagnostic,
                InfillType.HONEYCOMB);

        /// <summary>Infill density percentage for the plastic cellular pattern.
        /// Range [0, 100].</summary>
        public ValueInfoLimit<int> InfillPCellularFillDensity { get; set; } = new ValueInfoLimit<int>(ProfileEdition.All, 50, 0, 100);

        /// <summary>Number of plastic lines generated for each cellular
        /// fill-area track. Range [1, 10].</summary>
        public ValueInfoLimit<int> InfillPCellularMultiLineCount { get; set; } =
            new(ProfileEdition.All,
                1, 1, 10);

        // --- Plastic cellular infill: lattice spacing ---
        /// <summary>Anchor segment length in mm. Range [0, 1000].</summary>
        public ValueInfoLimit<double> InfillPCellularAnchorLengthMM { get; set; } = new ValueInfoLimit<double>(
            ProfileEdition.All, 2.0, 0.0, 1000.0);

        /// <summary>Maximum anchor length in mm. Caps the anchor segment even if
        /// <see cref="InfillPCellularAnchorLengthMM"/> is set higher. Range [0, 1000].</summary>
        public ValueInfoLimit<double> InfillPCellularAnchorMaximumLengthMM { get; set; } = new ValueInfoLimit<double>(
            ProfileEdition.All, 20.0, 0.0, 1000.0);

        /// <summary>First lateral grid angle in degrees. Range [-75, 75].</summary>
        public ValueInfoLimit<double> InfillPLateralGridAngle1Degree
        {
            get;
            set;
        } = new ValueInfoLimit<double>(
            ProfileEdition.Diagnostic, -45, -75, 75);

        /// <summary>Second lateral grid angle in degrees. Range [-75, 75].</summary>
        public ValueInfoLimit<double> InfillPLateralGridAngle2Degree
        {
            get;
            set;
        } = new ValueInfoLimit<double>(
            ProfileEdition.Diagnostic, 45, -75, 75);

        /// <summary>Side angle of lateral triangles in degrees. Range [15, 60].</summary>
        public ValueInfoLimit<double> InfillPLateralTrianglesSideAngleDegree
        {
            get;
            set;
        } = new ValueInfoLimit<double>(
            ProfileEdition.Diagnostic, 30, 15, 60);
        /// <summary>Overhang angle of the lateral honeycomb in degrees. Range [15, 75].</summary>
        public ValueInfoLimit<double> InfillPLateralHoneycombOverhangAngleDegree
        {
            get;
            set;
        } = new ValueInfoLimit<double>(
            ProfileEdition.Diagnostic, 60, 15, 75);
        /// <summary>Side angle of octahedral cells in degrees. Range [15, 60].</summary>
        public ValueInfoLimit<double> InfillPOctahedralCellsSideAngleDegree
        {
            get;
            set;
        } = new ValueInfoLimit<double>(
            ProfileEdition.Diagnostic, 35.26438968, 15, 60);
        /// <summary>Minimum layer overlap percentage of octahedral cells. Range [60, 85].</summary>
        public ValueInfoLimit<double>
            InfillPOctahedralCellsMinLayerOverlapPercent
        {
            get;
            set;
        } = new ValueInfoLimit<double>(
            ProfileEdition.Diagnostic, 60, 60, 85);
        /// <summary>Height/base ratio of cuboidal cells. Range [0.75, 3].</summary>
        public ValueInfoLimit<double>
            InfillPCuboidalCellsHeightRatio
        {
            get;
            set;
        } = new ValueInfoLimit<double>(
            ProfileEdition.Diagnostic, 1, 0.75, 3);
        /// <summary>Plastic cellular infill angle in degrees. Range [0, 360].</summary>
        public ValueInfoLimit<double> InfillPCellularFillAngle
        {
            get;
            set;
        } = new ValueInfoLimit<double>(
            ProfileEdition.Diagnostic, 0, 0, 360);
        /// <summary>Per-layer plastic cellular infill angle step in degrees.
        /// Range [-360, 360].</summary>
        public ValueInfoLimit<double> InfillPCellularFillAngleStep
        {
            get;
            set;
        } = new ValueInfoLimit<double>(
            ProfileEdition.Diagnostic, 0, -360, 360);
        /// <summary>Print speed of plastic cellular infill in mm/min. Range [1, 1000].</summary>
        public ValueInfoLimit<int> InfillPCellularSpeed { get; set; } = new ValueInfoLimit<int>(ProfileEdition.Universal, 50, 1, 1000);

        // --- Insets ---
        /// <summary>Print order index for the innermost inset/perimeter.</summary>
        public ValueInfoLimit<int> Inset0PrintOrder { get; set; } = new ValueInfoLimit<int>(ProfileEdition.Universal, 1, 0, 1);

        /// <summary>Plastic flow multiplier for the innermost inset. Range [0.1, 2].</summary>
        public ValueInfoLimit<double> Inset0ExtrusionMultP { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 1, 0.1, 2);

        /// <summary>Line width multiplier for the innermost inset. Range [0.1, 10].</summary>
        public ValueInfoLimit<double> Inset0EWCoeff { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 1.05, 0.1, 10);

        /// <summary>Absolute extrusion line width for the innermost inset in mm. Range [0.01, 2].</summary>
        public ValueInfoLimit<double> Inset0EWMM { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 0.4, 0.01, 2);

        /// <summary>Number of innermost inset loop passes around the part perimeter.</summary>
        public ValueInfoLimit<int> Inset0Count { get; set; } = new ValueInfoLimit<int>(ProfileEdition.Universal, 2, 0, 100);

        /// <summary>Print speed of the innermost inset in mm/min. Range [0, 10000].</summary>
        public ValueInfoLimit<int> Inset0Speed { get; set; } = new ValueInfoLimit<int>(ProfileEdition.Universal, 40, 0, 10000);

        // --- Contour/holes expansion ---
        /// <summary>Outward or inward offset applied to the outer contour boundary in mm. Positive values expand outward, negative values shrink inward. Range [-100, 100].</summary>
        public ValueInfoLimit<double> OuterContourExpansion { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Diagnostic, 0, -100, 100);

        /// <summary>Outward or inward offset applied to hole boundaries in mm. Positive values expand holes outward, negative values shrink them inward. Range [-100, 100].</summary>
        public ValueInfoLimit<double> HolesExpansion { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Diagnostic, 0, -100, 100);

        // --- Free-edge extrusion ---
        /// <summary>Plastic extrusion multiplier applied to free-edge passes. Range [0.1, 2].</summary>
        public ValueInfoLimit<double> FLExtrusionMultP { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 1, 0.1, 2);

        /// <summary>Line width coefficient relative to normal insets for free-edge passes. Range [0.1, 10].</summary>
        public ValueInfoLimit<double> FLEWCoeffToNormal { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 1.2, 0.1, 10);

        /// <summary>Absolute extrusion line width for plastic free-edge passes in mm. Range [0.01, 2].</summary>
        public ValueInfoLimit<double> PlasticFLEWMM { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 0.4, 0.01, 2);

        /// <summary>Layer height for free-edge passes in mm. Range [0.1, 4].</summary>
        public ValueInfoLimit<double> FLThickness { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 0.15, 0.1, 4);

        /// <summary>Print speed of free-edge passes in mm/min. Range [1, 1000].</summary>
        public ValueInfoLimit<int> FLSpeed { get; set; } = new ValueInfoLimit<int>(ProfileEdition.Universal, 20, 1, 1000);

        // --- Supports ---
        /// <summary>When true, generates dense interface layers at the top of every support area for better surface quality.</summary>
        public ValueInfo<bool> GenerateSupportTopInterface { get; set; } = new ValueInfo<bool>(ProfileEdition.Diagnostic, true);

        /// <summary>When true, generates dense interface layers at the bottom of every support area.</summary>
        public ValueInfo<bool> GenerateSupportBottomInterface { get; set; } = new ValueInfo<bool>(ProfileEdition.Diagnostic, true);

        /// <summary>Number of solid interface layers on top of each support column. Range [0, 3].</summary>
        public ValueInfoLimit<int> SupportTopInterfaceLayerCount { get; set; } = new ValueInfoLimit<int>(ProfileEdition.Diagnostic, 2, 0, 3);

        /// <summary>Number of solid interface layers at the bottom of each support column. -1 = match top. Range [-1, 3].</summary>
        public ValueInfoLimit<int> SupportBottomInterfaceLayerCount { get; set; } = new ValueInfoLimit<int>(ProfileEdition.Diagnostic, 2, -1, 3);

        /// <summary>Extrusion (plastic flow) multiplier for support interface layers. Range [0.1, 10].</summary>
        public ValueInfoLimit<double> SupportInterfaceExtrusionMultrP { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 1, 0.1, 10);

        /// <summary>Number of perimeter shell loops around each interface support area. Range [0, 10000].</summary>
        public ValueInfoLimit<int> SupportInterfaceShellLoopsCount { get; set; } = new ValueInfoLimit<int>(ProfileEdition.Diagnostic, 3, 0, 10000);

        /// <summary>Line width coefficient for support interface layers relative to the default layer width. Range [0.1, 10].</summary>
        public ValueInfoLimit<double> SupportInterfaceEWCoeff { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 1, 0.1, 10);

        /// <summary>Absolute extrusion line width for support interface layers in mm. Range [0.01, 2].</summary>
        public ValueInfoLimit<double> SupportInterfaceEWMM { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 0.4, 0.01, 2);

        /// <summary>Fill density of the support interface layers in percent. Higher values provide a more solid contact surface. Range [1, 100].</summary>
        public ValueInfoLimit<int> SupportInterfaceFillDensity { get; set; } = new ValueInfoLimit<int>(ProfileEdition.Diagnostic, 40, 1, 100);

        /// <summary>Print speed of support interface passes in mm/min. Range [1, 200].</summary>
        public ValueInfoLimit<int> SupportInterfaceSpeed { get; set; } = new ValueInfoLimit<int>(ProfileEdition.Universal, 40, 1, 200);

        public ValueInfo<TreeInterfaceSupportInfillType> TreeInterfaceSupportInfillType { get; set; } = new ValueInfo<TreeInterfaceSupportInfillType>(ProfileEdition.Universal, Aura2.Aura.Models.Enums.TreeInterfaceSupportInfillType.None);


        /// <summary>Layer height of macro layers in mm. Range [0.1, 100].</summary>
        public ValueInfoLimit<double> MacroLayerHeight { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 0.3, 0.1, 100);

        /// <summary>Insets 0 correspond to every N'th macro layer. Range [1, 10].</summary>
        public ValueInfoLimit<int> Inset0RatioToMacro { get; set; } = new ValueInfoLimit<int>(ProfileEdition.Universal, 4, 1, 10);

        /// <summary>Insets X+ correspond to every N'th macro layer. Range [1, 10].</summary>
        public ValueInfoLimit<int> InsetXPRatioToMacro { get; set; } = new ValueInfoLimit<int>(ProfileEdition.Universal, 2, 1, 10);

        /// <summary>Infill corresponds to every N'th macro layer. Range [1, 10].</summary>
        public ValueInfoLimit<int> InfillRatioToMacro { get; set; } = new ValueInfoLimit<int>(ProfileEdition.Universal, 2, 1, 10);

        /// <summary>Support thick layers correspond to every N'th macro layer. Range [1, 10].</summary>
        public ValueInfoLimit<int> SupportThickRatioToMacro { get; set; } = new ValueInfoLimit<int>(ProfileEdition.Universal, 2, 1, 10);
        // --- Z-hop and retraction ---
        /// <summary>When true, briefly lifts the nozzle during travel moves.</summary>
        public ValueInfo<bool> DoZHop { get; set; } = new ValueInfo<bool>(ProfileEdition.Diagnostic, false);

        /// <summary>When true, travel moves avoid crossing printed perimeters.</summary>
        public ValueInfo<bool> DoAvoidCrossingPerimeters { get; set; } = new ValueInfo<bool>(ProfileEdition.Diagnostic, false);

        /// <summary>Inner offset coefficient for the avoid-crossing clearance zone. Range [0.55, 10].</summary>
        public ValueInfoLimit<double> AvoidCrossingInnerOffsetCoeff { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 1.45, 0.55, 10);

        /// <summary>Outer offset coefficient for the avoid-crossing clearance zone. Range [0.55, 10].</summary>
        public ValueInfoLimit<double> AvoidCrossingOuterOffsetCoeff { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 2.5, 0.55, 10);

        /// <summary>When true, filament retraction is performed only for travel moves that cross a printed perimeter.</summary>
        public ValueInfo<bool> DoRetractOnlyWhenCrossingPerimeters { get; set; } = new ValueInfo<bool>(ProfileEdition.Diagnostic, false);

        /// <summary>When true, retracts filament at every layer change.</summary>
        public ValueInfo<bool> DoRetractOnLayerChange { get; set; } = new ValueInfo<bool>(ProfileEdition.Diagnostic, false);

        /// <summary>When true, coasts the nozzle over the final portion of the toolpath.</summary>
        public ValueInfo<bool> DoCoastAtEnd { get; set; } = new ValueInfo<bool>(ProfileEdition.Diagnostic, false);

        /// <summary>When true, executes a nozzle wipe.</summary>
        public ValueInfo<bool> DoWipeNozzle { get; set; } = new ValueInfo<bool>(ProfileEdition.Diagnostic, false);

        /// <summary>Distance by which infill lines extend into the perimeters in mm. Range [-4, 4].</summary>
        public ValueInfoLimit<double> InfillExtensionIntoPerimeters { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 0, -4, 4);

        /// <summary>Minimum layer time below which printing of the layer is slowed down. Range [0, 1000000].</summary>
        public ValueInfoLimit<int> MinLayerTimeForSlowing { get; set; } = new ValueInfoLimit<int>(ProfileEdition.Universal, 10, 0, 1000000);

        /// <summary>When true, layers whose estimated print time is below MinLayerTimeForSlowing are slowed down.</summary>
        public ValueInfo<bool> EnableSlowDownAtShortPrintTimeLayer { get; set; } = new ValueInfo<bool>(ProfileEdition.Universal, true);


        /// <summary>Minimum print speed applied to slowed-down short layers. Range [0, 200].</summary>
        public ValueInfoLimit<double> MinPrintSpeedForSlowDownAtShortPrintTimeLayer { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 10, 0, 200);


        /// <summary>Gap trimming ratio. Range [0, 2].</summary>
        public ValueInfoLimit<double> TrimGapRatio { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 0, 0, 2);

        // --- Custom G-code ---
        /// <summary>Optional custom G-code inserted at the start of the print.</summary>
        public ValueInfo<string> StartGCode { get; set; } = new ValueInfo<string>(ProfileEdition.Diagnostic, "");

        /// <summary>Optional custom G-code inserted at the end of the print.</summary>
        public ValueInfo<string> EndGCode { get; set; } = new ValueInfo<string>(ProfileEdition.Diagnostic, "");

        /// <summary>Internal profile version counter. Range [0, 214748364].</summary>
        public ValueInfoLimit<int> Version { get; set; } = new ValueInfoLimit<int>(ProfileEdition.All, 1, 0, 214748364);

        /// <summary>Optional user-provided notes or description for this profile.</summary>
        public ValueInfo<string> Description { get; set; } = new ValueInfo<string>(ProfileEdition.All, "");


        /// <summary>When true, generates insets specifically for overhanging regions.</summary>
        public ValueInfo<bool> GenerateOverhangInsets { get; set; } = new ValueInfo<bool>(ProfileEdition.Diagnostic, false);

        /// <summary>Plastic flow multiplier for overhang insets. Range [0.1, 10].</summary>
        public ValueInfoLimit<double> OverhangInsetPFlowMultiplier { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 1.0, 0.1, 10.0);

        /// <summary>Print speed of overhang inset perimeters in mm/min. Range [1, 1000].</summary>
        public ValueInfoLimit<int> OverhangInsetPSpeed { get; set; } = new ValueInfoLimit<int>(ProfileEdition.Universal, 30, 1, 1000);

        /// <summary>When true, generates a fill pass specifically in overhanging regions.</summary>
        public ValueInfo<bool> GenerateOverhangInfill { get; set; } = new ValueInfo<bool>(ProfileEdition.Diagnostic, true);

        /// <summary>Temperature shift in degrees Celsius during overhang infill passes. Range [-100, 100].</summary>
        public ValueInfoLimit<int> OverhangInfillTemperatureShift { get; set; } = new ValueInfoLimit<int>(ProfileEdition.Universal, 0, -100, 100);

        /// <summary>Plastic flow multiplier for overhang fill passes. Range [0.1, 10].</summary>
        public ValueInfoLimit<double> OverhangInfillPExtrusionMult { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 1, 0.1, 10);

        /// <summary>Print speed of overhang fill passes in mm/min. Range [1, 1000].</summary>
        public ValueInfoLimit<int> OverhangInfillPSpeed { get; set; } = new ValueInfoLimit<int>(ProfileEdition.Universal, 30, 1, 1000);

        /// <summary>Cooling fan speed as a percentage during overhang infill passes. Range [0, 100].</summary>
        public ValueInfoLimit<int> OverhangInfillPFanSpeed { get; set; } = new ValueInfoLimit<int>(ProfileEdition.Universal, 100, 0, 100);

        /// <summary>When true, overrides the fan speed during overhang infill to the percentage set in OverhangInfillPFanSpeed.</summary>
        public ValueInfo<bool> OverhangInfillPOverrideFanSpeed { get; set; } = new ValueInfo<bool>(ProfileEdition.Universal, false);

        /// <summary>Plastic flow multiplier for InsetXP passes. Range [0.1, 2].</summary>
        public ValueInfoLimit<double> InsetXPExtrusionMultP { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 1, 0.1, 2);

        /// <summary>Line width coefficient for InsetXP passes relative to normal insets. Range [0.1, 10].</summary>
        public ValueInfoLimit<double> InsetXPEWCoeff { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 1.2, 0.1, 10);

        /// <summary>Absolute extrusion line width for InsetXP passes in mm. Range [0.01, 2].</summary>
        public ValueInfoLimit<double> InsetXPEWMM { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 0.4, 0.01, 2);

        /// <summary>Number of InsetXP passes. Range [0, 10000].</summary>
        public ValueInfoLimit<int> InsetXPCount { get; set; } = new ValueInfoLimit<int>(ProfileEdition.All, 1, 0, 10000);

        /// <summary>Print speed of InsetXP passes in mm/min. Range [1, 10000].</summary>
        public ValueInfoLimit<int> InsetXPSpeed { get; set; } = new ValueInfoLimit<int>(ProfileEdition.Universal, 50, 1, 10000);

        /// <summary>When true, applies a Z-hop after each fiber cut.</summary>
        public ValueInfo<bool> FiberDoZHopAfterCut { get; set; } = new ValueInfo<bool>(ProfileEdition.Universal, false);

        public ValueInfo<FiberPrintOrder> FiberPrintOrder { get; set; } = new ValueInfo<FiberPrintOrder>(ProfileEdition.Universal, Aura2.Aura.Models.Enums.FiberPrintOrder.Outside);

        /// <summary>Maximum fiber feed speed during fiber start passes in mm/min. Range [1, 1000].</summary>
        public ValueInfoLimit<int> FiberStartMaxSpeed { get; set; } = new ValueInfoLimit<int>(ProfileEdition.Universal, 8, 1, 1000);

        /// <summary>Minimum fiber feed speed during fiber start passes in mm/min. Range [1, 1000].</summary>
        public ValueInfoLimit<int> FiberStartMinSpeed { get; set; } = new ValueInfoLimit<int>(ProfileEdition.Universal, 3, 1, 1000);

        /// <summary>Absolute minimum fiber feed speed during fiber start passes in mm/min. Range [1, 1000].</summary>
        public ValueInfoLimit<int> FiberStartMinLimitSpeed { get; set; } = new ValueInfoLimit<int>(ProfileEdition.Universal, 2, 1, 1000);

        /// <summary>Maximum fiber feed speed during normal fiber passes in mm/min. Range [1, 1000].</summary>
        public ValueInfoLimit<int> FiberNormalMaxSpeed { get; set; } = new ValueInfoLimit<int>(ProfileEdition.Universal, 10, 1, 1000);

        /// <summary>Minimum fiber feed speed during normal fiber passes in mm/min. Range [1, 1000].</summary>
        public ValueInfoLimit<int> FiberNormalMinSpeed { get; set; } = new ValueInfoLimit<int>(ProfileEdition.Universal, 5, 1, 1000);

        /// <summary>Absolute minimum fiber feed speed during normal fiber passes in mm/min. Range [1, 1000].</summary>
        public ValueInfoLimit<int> FiberNormalMinLimitSpeed { get; set; } = new ValueInfoLimit<int>(ProfileEdition.Universal, 2, 1, 1000);

        /// <summary>Maximum fiber feed speed during fiber finish passes in mm/min. Range [1, 1000].</summary>
        public ValueInfoLimit<int> FiberFinishMaxSpeed { get; set; } = new ValueInfoLimit<int>(ProfileEdition.Universal, 8, 1, 1000);

        /// <summary>Minimum fiber feed speed during fiber finish passes in mm/min. Range [1, 1000].</summary>
        public ValueInfoLimit<int> FiberFinishMinSpeed { get; set; } = new ValueInfoLimit<int>(ProfileEdition.Universal, 1, 1, 1000);

        /// <summary>Absolute minimum fiber feed speed during fiber finish passes in mm/min. Range [1, 1000].</summary>
        public ValueInfoLimit<int> FiberFinishMinLimitSpeed { get; set; } = new ValueInfoLimit<int>(ProfileEdition.Universal, 2, 1, 1000);

        /// <summary>When true, correction segments use the speed defined by CorrectionMoveSpeed.</summary>
        public ValueInfo<bool> OverrideCorrectionSegmentSpeed { get; set; } = new ValueInfo<bool>(ProfileEdition.Universal, false);

        /// <summary>Speed of correction moves in mm/min. Range [0.1, 1000].</summary>
        public ValueInfoLimit<double> CorrectionMoveSpeed { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 2, 0.1, 1000);

        /// <summary>Fiber feedrate applied to correction segments in mm/min. Range [0, 500].</summary>
        public ValueInfoLimit<double> CorrectionMoveFiberFeedrate { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 0, 0, 500);

        /// <summary>Minimum fiber path bending radius in mm. Range [0.01, 100].</summary>
        public ValueInfoLimit<double> FiberMinRadius { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 5, 0.01, 100);

        /// <summary>Maximum length in mm of a fiber arc approximation segment. Range [0.01, 100].</summary>
        public ValueInfoLimit<double> FiberMaxArcSegmentLength { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 4, 0.01, 100);

        /// <summary>Length in mm of the fiber start section at the beginning of each fiber path. Range [0.1, 1000].</summary>
        public ValueInfoLimit<double> FiberStartLength { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 5, 0.1, 1000);

        /// <summary>Length in mm of the reduced-speed fiber section. Range [0.1, 1000].</summary>
        public ValueInfoLimit<double> FiberSlowLength { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 7, 0.1, 1000);

        /// <summary>Length in mm of the fiber tension section. Range [0, 20].</summary>
        public ValueInfoLimit<double> FiberTensionLength { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 0, 0, 20);

        /// <summary>Fiber feed speed during the fiber tension section. Range [0, 100].</summary>
        public ValueInfoLimit<double> FiberTensionFeedrate { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 0, 0, 100);

        /// <summary>Tension release fraction in percent. Range [0, 100].</summary>
        public ValueInfoLimit<double> FiberTensionReleaseFraction { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 100, 0, 100);

        /// <summary>Plastic extrusion multiplier applied after a fiber cut. Range [0.01, 1.5].</summary>
        public ValueInfoLimit<double> FiberAfterCutExtrusionMultP { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 1.1, 0.01, 1.5);

        /// <summary>Plastic extrusion multiplier for fiber free-edge passes. Range [0.01, 2].</summary>
        public ValueInfoLimit<double> FiberFLExtrusionMultP { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 1, 0.01, 2);

        /// <summary>Absolute extrusion line width for fiber free-edge passes in mm. Range [0.01, 2].</summary>
        public ValueInfoLimit<double> FiberFLEWMM { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 0.68, 0.01, 2);

        /// <summary>Layer height for fiber free-edge passes in mm. Range [0.01, 2].</summary>
        public ValueInfoLimit<double> FiberFLThicknessMM { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 0.2, 0.01, 2);

        /// <summary>Fiber speed coefficient for fiber free-edge passes. Range [0.01, 2].</summary>
        public ValueInfoLimit<double> FiberFLSpeedCoeff { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 1.0, 0.01, 2);

        public ValueInfo<bool> GenerateFiberInfill { get; set; } = new ValueInfo<bool>(ProfileEdition.All, false);

        /// <summary>Selects the fiber infill pattern type.</summary>
        public ValueInfo<FiberInfillType> InfillFType { get; set; } = new ValueInfo<FiberInfillType>(ProfileEdition.All, Aura2.Aura.Models.Enums.FiberInfillType.CELLULAR_RHOMBIC);

        /// <summary>Fiber fill density in percent for the rhombic pattern. Range [0, 80].</summary>
        public ValueInfoLimit<int> InfillFRhombicFillDensity { get; set; } = new ValueInfoLimit<int>(ProfileEdition.All, 30, 0, 80);

        /// <summary>Angle in degrees of the first rib family of the rhombic pattern. Range [0, 100].</summary>
        public ValueInfoLimit<int> InfillFRhombicFirstRibAngle { get; set; } = new ValueInfoLimit<int>(ProfileEdition.All, 0, 0, 100);

        /// <summary>Angle in degrees of the second rib family of the rhombic pattern. Range [0, 180].</summary>
        public ValueInfoLimit<int> InfillFRhombicSecondRibAngle { get; set; } = new ValueInfoLimit<int>(ProfileEdition.All, 90, 0, 180);

        // ---- Fiber infill density --------------------------------------

        /// <summary>Fiber fill density in percent for the Anisogrid pattern. Range [0, 80].</summary>
        public ValueInfoLimit<int> InfillFAnisogridFillDensity { get; set; } = new ValueInfoLimit<int>(ProfileEdition.All, 30, 0, 80);

        /// <summary>Fill angle in degrees for the Anisogrid pattern. Range [0, 180].</summary>
        public ValueInfoLimit<int> InfillFAnisogridFillAngle { get; set; } = new ValueInfoLimit<int>(ProfileEdition.All, 0, 0, 180);

        /// <summary>Angle in degrees between the rib families of the Anisogrid pattern. Range [5, 170].</summary>
        public ValueInfoLimit<int> InfillFAnisogridRibsAngle { get; set; } = new ValueInfoLimit<int>(ProfileEdition.All, 30, 5, 170);

        /// <summary>Fiber fill density in percent for the Isogrid pattern. Range [0, 80].</summary>
        public ValueInfoLimit<int> InfillFIsogridFillDensity { get; set; } = new ValueInfoLimit<int>(ProfileEdition.All, 30, 0, 80);

        /// <summary>Fill angle in degrees for the Isogrid pattern. Range [0, 180].</summary>
        public ValueInfoLimit<int> InfillFIsogridFillAngle { get; set; } = new ValueInfoLimit<int>(ProfileEdition.All, 0, 0, 180);

        /// <summary>Fiber fill density in percent for the Tetragrid pattern. Range [0, 80].</summary>
        public ValueInfoLimit<int> InfillFTetragridFillDensity { get; set; } = new ValueInfoLimit<int>(ProfileEdition.All, 30, 0, 80);

        /// <summary>Fill angle in degrees for the Tetragrid pattern. Range [0, 180].</summary>
        public ValueInfoLimit<int> InfillFTetragridFillAngle { get; set; } = new ValueInfoLimit<int>(ProfileEdition.All, 0, 0, 180);

        /// <summary>Angle in degrees between the rib families of the Tetragrid pattern. Range [5, 170].</summary>
        public ValueInfoLimit<int> InfillFTetragridRibsAngle { get; set; } = new ValueInfoLimit<int>(ProfileEdition.All, 30, 5, 170);

        /// <summary>Side angle in degrees of the Tetragrid pattern. Range [10, 89].</summary>
        public ValueInfoLimit<int> InfillFTetragridSideAngle { get; set; } = new ValueInfoLimit<int>(ProfileEdition.All, 60, 10, 89);

        public ValueInfo<string> InfillFSolidAngleList { get; set; } = new ValueInfo<string>(ProfileEdition.All, "0/60/-60");

        public ValueInfo<AnisogridRibPlacement> InfillFAnisogridRibPlacement { get; set; } = new ValueInfo<AnisogridRibPlacement>(ProfileEdition.Diagnostic, Aura2.Aura.Models.Enums.AnisogridRibPlacement.Automatic);

        /// <summary>When true, generates fiber perimeters.</summary>
        public ValueInfo<bool> GenerateFiberPerimeters { get; set; } = new ValueInfo<bool>(ProfileEdition.All, false);

        // ---- Fiber outer shell: outer + inner Shell layers -------------
        /// <summary>Number of fiber outer contour rings. Range [0, 100].</summary>
        public ValueInfoLimit<int> InsetFOuterCount { get; set; } = new ValueInfoLimit<int>(ProfileEdition.All, 2, 0, 100);

        /// <summary>Number of fiber inner contour rings. Range [0, 100].</summary>
        public ValueInfoLimit<int> InsetFInnerCount { get; set; } = new ValueInfoLimit<int>(ProfileEdition.All, 2, 0, 100);

        /// <summary>Number of wide outer contour rings around outer fiber rings. Range [0, 100].</summary>
        public ValueInfoLimit<int> InsetXPOuterWithFiberCount { get; set; } = new ValueInfoLimit<int>(ProfileEdition.Diagnostic, 1, 0, 100);

        /// <summary>Number of wide inner perimeter rings around inner fiber rings. Range [0, 100].</summary>
        public ValueInfoLimit<int> InsetXPInnerWithFiberCount { get; set; } = new ValueInfoLimit<int>(ProfileEdition.Diagnostic, 1, 0, 100);

        /// <summary>Line width coefficient for fiber shell layers. Range [0.1, 100].</summary>
        public ValueInfoLimit<double> InsetXFEW { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 0.78, 0.1, 100);

        /// <summary>Absolute extrusion line width for fiber shell layers in mm. Range [0.01, 2].</summary>
        public ValueInfoLimit<double> InsetXFEWMM { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 0.68, 0.01, 2);

        /// <summary>Fiber extrusion feed percentage for fiber shell layers. Range [1, 200].</summary>
        public ValueInfoLimit<double> InsetXFExtrusionFPercent { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 100, 1, 200);

        /// <summary>Fiber speed coefficient for fiber shell layers. Range [0.1, 10].</summary>
        public ValueInfoLimit<double> InsetXFSpeedCoeff { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 1, 0.1, 10);

        /// <summary>Minimum perimeter length in mm. Range [0.1, 500].</summary>
        public ValueInfoLimit<double> MinimumPerimeterLength { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 45, 0.1, 500);

        /// <summary>Generates a skirt around the part.</summary>
        public ValueInfo<bool> GenerateSkirt { get; set; } = new ValueInfo<bool>(ProfileEdition.Diagnostic, false);

        /// <summary>Plastic flow multiplier for skirt loops. Range [0.1, 10].</summary>
        public ValueInfoLimit<double> SkirtExtrusionMultP { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 1, 0.1, 10);

        /// <summary>Distance between the skirt and the model, in mm. Range [0, 1000].</summary>
        public ValueInfoLimit<double> SkirtDistance { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Diagnostic, 6, 0, 1000);

        /// <summary>Number of skirt loops. Range [0, 1000].</summary>
        public ValueInfoLimit<int> SkirtLoops { get; set; } = new ValueInfoLimit<int>(ProfileEdition.Diagnostic, 2, 0, 1000);

        // ---- Fiber infill: Solid pattern settings ----------------------
        /// <summary>Line width coefficient for fiber solid infill layers. Range [0.1, 100].</summary>
        public ValueInfoLimit<double> InfillFSolidEW { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 0.78, 0.1, 100);

        /// <summary>Fiber extrusion feed percentage for fiber solid infill layers. Range [1, 200].</summary>
        public ValueInfoLimit<double> InfillFSolidExtrusionFPercent { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 100, 1, 200);

        /// <summary>Fiber speed coefficient for fiber solid infill layers. Range [0.1, 10].</summary>
        public ValueInfoLimit<double> InfillFSolidSpeedCoeff { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 1, 0.1, 10);

        /// <summary>Minimum fiber segment length in mm for fiber solid infill. Range [0.1, 500].</summary>
        public ValueInfoLimit<double> InfillFSolidMinSegmentLength { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 10, 0.1, 500);

        /// <summary>Distance fiber solid infill lines extend into the perimeters in mm. Range [-4, 4].</summary>
        public ValueInfoLimit<double> InfillFSolidExtendIntoPerimeters { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 0, -4, 4);

        // ---- Plastic infill: Solid pattern settings ----------------------
        /// <summary>Number of solid bottom/top layers. Range [0, 100].</summary>
        public ValueInfoLimit<int> InfillPSolidBottomTopLayerCount { get; set; } = new ValueInfoLimit<int>(ProfileEdition.Diagnostic, 3, 0, 100);

        /// <summary>Line width in mm for plastic solid infill. Range [0.01, 2].</summary>
        public ValueInfoLimit<double> InfillPSolidEWMM { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 0.4, 0.01, 2);

        /// <summary>When true, generates thin layers on top.</summary>
        public ValueInfo<bool> InfillPSolidDoThinLayersOnTop { get; set; } = new ValueInfo<bool>(ProfileEdition.Diagnostic, false);

        /// <summary>Plastic infill pattern for the topmost skin. Range [0, 4].</summary>
        public ValueInfoLimit<int> TopMostSkinInfillPattern { get; set; } = new ValueInfoLimit<int>(ProfileEdition.Universal, 0, 0, 4);

        /// <summary>Plastic extrusion multiplier for the top-most skin. Range [0.1, 2].</summary>
        public ValueInfoLimit<double> TopMostSkinExtrusionMultP { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 1, 0.1, 2);

        /// <summary>Line width coefficient for the top-most skin. Range [0.1, 2].</summary>
        public ValueInfoLimit<double> TopMostSkinEWCoeff { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 1, 0.1, 2);

        /// <summary>Absolute extrusion line width for the top-most solid skin in mm. Range [0.01, 2].</summary>
        public ValueInfoLimit<double> TopMostSkinEWMM { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 0.4, 0.01, 2);

        /// <summary>Print speed of the top-most solid skin passes in mm/min. Range [1, 2000].</summary>
        public ValueInfoLimit<int> TopMostSkinSpeed { get; set; } = new ValueInfoLimit<int>(ProfileEdition.Universal, 50, 1, 2000);

        /// <summary>Infill angle for the top-most skin. Range [0, 360].</summary>
        public ValueInfoLimit<double> TopMostSkinInfillAngle
        {
            get;
            set;
        } = new ValueInfoLimit<double>(
            ProfileEdition.Diagnostic, 0, 0, 360);
        /// <summary>Extension of the top-most skin infill into the perimeters
        /// as a line-width ratio. Range [-1, 1].</summary>
        public ValueInfoLimit<double>
            TopMostSkinInfillExtendIntoPerimeterRatio
        {
            get;
            set;
        } = new ValueInfoLimit<double>(
            ProfileEdition.Diagnostic, 0, -1, 1);
        /// <summary>Plastic infill pattern for interior top skin. Range [0, 4].</summary>
        public ValueInfoLimit<int> TopIntermediateSkinInfillPattern { get; set; } = new ValueInfoLimit<int>(ProfileEdition.Universal, 0, 0, 4);

        /// <summary>Extrusion/flow multiplier for interior top skin passes. Range [0.1, 2].</summary>
        public ValueInfoLimit<double> TopIntermediateSkinExtrusionMultP { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 1, 0.1, 2);

        /// <summary>Line width coefficient for interior top skin passes. Range [0.1, 2].</summary>
        public ValueInfoLimit<double> TopIntermediateSkinEWCoeff { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 1, 0.1, 2);

        /// <summary>Absolute extrusion line width for interior top skin passes in mm.
        /// Range [0.01, 2].</summary>
        public ValueInfoLimit<double> TopIntermediateSkinEWMM { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 0.4, 0.01, 2);

        /// <summary>Print speed of interior top skin passes in mm/min. Range [1, 2000].</summary>
        public ValueInfoLimit<int> TopIntermediateSkinSpeed { get; set; } = new ValueInfoLimit<int>(ProfileEdition.Universal, 50, 1, 2000);

        /// <summary>Infill angle for interior top skin. Range [0, 360].</summary>
        public ValueInfoLimit<double> TopIntermediateSkinInfillAngle
        {
            get;
            set;
        } = new ValueInfoLimit<double>(
            ProfileEdition.Diagnostic, 0.0, 0.0, 360.0);
        /// <summary>Per-layer infill angle step for interior top skin. Range [-360, 360].</summary>
        public ValueInfoLimit<double>
            TopIntermediateSkinInfillAngleStep
        {
            get;
            set;
        } = new ValueInfoLimit<double>(
            ProfileEdition.Diagnostic, 45.0, -360.0, 360.0);
        /// <summary>Extension of interior top skin infill into the perimeters
        /// as a line-width ratio. Range [-1, 1].</summary>
        public ValueInfoLimit<double>
            TopIntermediateSkinInfillExtendIntoPerimeterRatio
        {
            get;
            set;
        } = new ValueInfoLimit<double>(
            ProfileEdition.Diagnostic, 0, -1.0, 1.0);
        /// <summary>Plastic infill pattern for the bottom skin. Range [0, 4].</summary>
        public ValueInfoLimit<int> BottomSkinInfillPattern { get; set; } = new ValueInfoLimit<int>(ProfileEdition.Universal, 0, 0, 4);

        /// <summary>Extrusion/flow multiplier for the bottom skin. Range [0.1, 2].</summary>
        public ValueInfoLimit<double> BottomSkinExtrusionMultP { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 1, 0.1, 2);

        /// <summary>Line width coefficient for the bottom skin. Range [0.1, 2].</summary>
        public ValueInfoLimit<double> BottomSkinEWCoeff { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 1, 0.1, 2);

        /// <summary>Absolute extrusion line width for the bottom skin in mm. Range [0.01, 2].</summary>
        public ValueInfoLimit<double> BottomSkinEWMM { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 0.4, 0.01, 2);

        /// <summary>Print speed of the bottom skin passes in mm/min. Range [1, 2000].</summary>
        public ValueInfoLimit<int> BottomSkinSpeed { get; set; } = new ValueInfoLimit<int>(ProfileEdition.Universal, 50, 1, 2000);

        /// <summary>Infill angle for the bottom skin. Range [0, 360].</summary>
        public ValueInfoLimit<double> BottomSkinInfillAngle
        {
            get;
            set;
        } = new ValueInfoLimit<double>(
            ProfileEdition.Diagnostic, 0.0, 0.0, 360.0);
        /// <summary>Per-layer infill angle step for the bottom skin. Range [-360, 360].</summary>
        public ValueInfoLimit<double>
            BottomSkinInfillAngleStep
        {
            get;
            set;
        } = new ValueInfoLimit<double>(
            ProfileEdition.Diagnostic, 45.0, -360.0, 360.0);
        /// <summary>Extension of the bottom skin infill into the perimeters
        /// as a line-width ratio. Range [-1, 1].</summary>
        public ValueInfoLimit<double>
            BottomSkinInfillExtendIntoPerimeterRatio
        {
            get;
            set;
        } = new ValueInfoLimit<double>(
            ProfileEdition.Diagnostic, 0, -1.0, 1.0);
        /// <summary>Nozzle contact radius coefficient. Range [0, 10].</summary>
        public ValueInfoLimit<double> NozzleContactRadius { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 1.2, 0.0, 10);
        /// <summary>Extended nozzle contact radius coefficient. Range [0, 10].</summary>
        public ValueInfoLimit<double> NozzleContactRadiusExtended { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 1.8, 0.0, 10);

        /// <summary>Whether the profile is enabled.</summary>
        public ValueInfoLimit<bool> ProfileEnable { get; set; } = new ValueInfoLimit<bool>(ProfileEdition.Universal, true, false, true);

        /// <summary>Plastic infill pattern for the bottom-most skin. Range [0, 4].</summary>
        public ValueInfoLimit<int> BottomMostSkinInfillPattern { get; set; } = new ValueInfoLimit<int>(ProfileEdition.Universal, 0, 0, 4);

        /// <summary>Extrusion/flow multiplier for the bottom-most skin. Range [0.1, 2].</summary>
        public ValueInfoLimit<double> BottomMostSkinExtrusionMultP { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 1, 0.1, 2);

        /// <summary>Line width coefficient for the bottom-most skin. Range [0.1, 2].</summary>
        public ValueInfoLimit<double> BottomMostSkinEWCoeff { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 1, 0.1, 2);

        /// <summary>Absolute extrusion line width for the bottom-most skin in mm. Range [0.01, 2].</summary>
        public ValueInfoLimit<double> BottomMostSkinEWMM { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 0.4, 0.01, 2);

        /// <summary>Print speed of the bottom-most skin passes in mm/min. Range [1, 2000].</summary>
        public ValueInfoLimit<int> BottomMostSkinSpeed { get; set; } = new ValueInfoLimit<int>(ProfileEdition.Universal, 50, 1, 2000);

        /// <summary>Infill angle for the bottom-most skin.
        /// Range [0, 360].</summary>
        public ValueInfoLimit<double> BottomMostSkinInfillAngle
        {
            get;
            set;
        } = new ValueInfoLimit<double>(
            ProfileEdition.Diagnostic, 0.0, 0.0, 360.0);
        /// <summary>Extension of the bottom-most skin infill into the perimeters
        /// as a line-width ratio. Range [-1, 1].</summary>
        public ValueInfoLimit<double>
            BottomMostSkinInfillExtendIntoPerimeterRatio
        {
            get;
            set;
        } = new ValueInfoLimit<double>(
            ProfileEdition.Diagnostic, 0, -1.0, 1.0);
        // ---- Plastic infill: Micro-infill sub-patterns -----------------
        /// <summary>Micro-infill pattern. Range [0, 1].</summary>
        public ValueInfoLimit<int> InfillPMicroFillPattern { get; set; } = new ValueInfoLimit<int>(ProfileEdition.Universal, 0, 0, 1);

        /// <summary>Extrusion (plastic flow) multiplier for micro-infill. Range [0.1, 2].</summary>
        public ValueInfoLimit<double> InfillPMicroExtrusionMultP { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 1, 0.1, 2);

        /// <summary>Line width in mm for micro-infill.
        /// Range [0.1, 0.8].</summary>
        public ValueInfoLimit<double> InfillPMicroEWMM { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 0.4, 0.1, 0.8);

        /// <summary>Print speed of micro-infill passes in mm/min. Range [10, 20000].</summary>
        public ValueInfoLimit<int> InfillPMicroSpeed { get; set; } = new ValueInfoLimit<int>(ProfileEdition.Universal, 100, 10, 20000);

        /// <summary>Micro-infill angle in degrees. Range [0, 360].</summary>
        public ValueInfoLimit<double> InfillPMicroFillAngle
        {
            get;
            set;
        } = new ValueInfoLimit<double>(
            ProfileEdition.Universal, 45.0, 0.0, 360.0);
        /// <summary>Per-layer micro-infill angle step in degrees. Range [-360, 360].</summary>
        public ValueInfoLimit<double>
            InfillPMicroFillAngleStep
        {
            get;
            set;
        } = new ValueInfoLimit<double>(
            ProfileEdition.Diagnostic, 0.0, -360.0, 360.0);
        /// <summary>Extension of micro-infill into the perimeters as a
        /// line-width ratio. Range [-1, 1].</summary>
        public ValueInfoLimit<double> InfillPMicroInfillExtendIntoPerimeterRatio { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 0, -1, 1);

        // ---- Gap fill -------------------------------------------------
        /// <summary>When true, narrow gaps are filled.</summary>
        public ValueInfo<bool> GapFillEnabled { get; set; } = new ValueInfo<bool>(ProfileEdition.Universal, true);

        /// <summary>Extrusion rate multiplier for gap fill passes. Range [0.5, 1.5].</summary>
        public ValueInfoLimit<double> GapFillFlowRatio { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 1, 0.5, 1.5);

        /// <summary>Width transition tolerance in mm for gap fill. Range [0.01, 0.2].</summary>
        public ValueInfoLimit<double> GapFillWidthTransitionTolerance { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 0.05, 0.01, 0.2);

        /// <summary>Minimum length in mm of a gap fill track. Range [0, 20].</summary>
        public ValueInfoLimit<double> GapFillMinLength { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 0, 0, 20);

        /// <summary>Print speed of gap fill passes in mm/min. Range [1, 2000].</summary>
        public ValueInfoLimit<int> GapFillSpeed { get; set; } = new ValueInfoLimit<int>(ProfileEdition.Universal, 30, 1, 2000);

        /// <summary>Angle threshold in degrees for wall transitioning. Range [0, 180].</summary>
        public ValueInfoLimit<double> WallTransitioningThresholdAngle { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 10, 0, 180);

        /// <summary>Margin factor for the wall transition filter. Range [0, 10].</summary>
        public ValueInfoLimit<double> WallTransitioningFilterMargin { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 0.25, 0, 10);

        /// <summary>Length in mm over which a wall transitions from one width to another. Range [0, 1].</summary>
        public ValueInfoLimit<double> WallTransitionLength { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 1, 0, 1);

        /// <summary>Number of wall distribution steps for variable-width walls. Range [1, 100].</summary>
        public ValueInfoLimit<int> WallDistributionCount { get; set; } = new ValueInfoLimit<int>(ProfileEdition.Universal, 1, 1, 100);

        /// <summary>Minimum wall width. Range [0, 10].</summary>
        public ValueInfoLimit<double> MinimumWallWidth { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 0.85, 0, 10);

        /// <summary>Minimum feature size. Range [0, 10].</summary>
        public ValueInfoLimit<double> MinimumFeatureSize { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 0.25, 0, 10);

        /// <summary>When true, the classic wall generator is used.</summary>
        public ValueInfo<bool> UseClassicWallGenerator { get; set; } = new ValueInfo<bool>(ProfileEdition.Universal, true);

        // ---- Plastic cellular infill: intermediate skin configuration ---

        /// <summary>Plastic infill pattern for the intermediate bottom skin
        /// layers. Range [0, 4].</summary>
        public ValueInfoLimit<int> BottomIntermediateSkinInfillPattern { get; set; } = new ValueInfoLimit<int>(ProfileEdition.Universal, 0, 0, 4);

        /// <summary>Extrusion/flow multiplier for intermediate bottom skin.</summary>
        public ValueInfoLimit<double> BottomIntermediateSkinExtrusionMultP { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 1, 0.1, 2);

        /// <summary>Line width coefficient for intermediate bottom skin.</summary>
        public ValueInfoLimit<double> BottomIntermediateSkinEWCoeff { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 1, 0.1, 2);

        /// <summary>Absolute extrusion line width for intermediate bottom skin in mm.</summary>
        public ValueInfoLimit<double> BottomIntermediateSkinEWMM { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 0.4, 0.01, 2);

        /// <summary>Print speed of intermediate bottom skin passes in mm/min.</summary>
        public ValueInfoLimit<int> BottomIntermediateSkinSpeed { get; set; } = new ValueInfoLimit<int>(ProfileEdition.Universal, 50, 1, 2000);

        /// <summary>Infill angle for intermediate bottom skin. Range [0, 360].</summary>
        public ValueInfoLimit<double> BottomIntermediateSkinInfillAngle
        {
            get;
            set;
        } = new ValueInfoLimit<double>(
            ProfileEdition.Diagnostic, 0.0, 0.0, 360.0);
        /// <summary>Per-layer infill angle step for intermediate bottom skin.
        /// Range [-360, 360].</summary>
        public ValueInfoLimit<double>
            BottomIntermediateSkinInfillAngleStep
        {
            get;
            set;
        } = new ValueInfoLimit<double>(
            ProfileEdition.Diagnostic, 45.0, -360.0, 360.0);
        /// <summary>Extension of intermediate bottom skin infill into the
        /// perimeters as a line-width ratio. Range [-1, 1].</summary>
        public ValueInfoLimit<double>
            BottomIntermediateSkinInfillExtendIntoPerimeterRatio
        {
            get;
            set;
        } = new ValueInfoLimit<double>(
            ProfileEdition.Diagnostic, 0, -1.0, 1.0);
        // ---- Plastic cellular infill: bridge configuration -------------

        /// <summary>Plastic infill pattern for bridges. Range [0, 4].</summary>
        public ValueInfoLimit<int> BridgeInfillPattern { get; set; } = new ValueInfoLimit<int>(ProfileEdition.Universal, 0, 0, 4);

        /// <summary>Extrusion/flow multiplier for bridge passes.</summary>
        public ValueInfoLimit<double> BridgeExtrusionMultP { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 1, 0.1, 2);

        /// <summary>Line width coefficient for bridge passes.</summary>
        public ValueInfoLimit<double> BridgeEWCoeff { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 1, 0.1, 2);

        /// <summary>Absolute bridge line width in mm.</summary>
        public ValueInfoLimit<double> BridgeEWMM { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 0.4, 0.01, 2);

        /// <summary>Bridge print speed in mm/min.</summary>
        public ValueInfoLimit<int> BridgeSpeed { get; set; } = new ValueInfoLimit<int>(ProfileEdition.Universal, 50, 1, 2000);

        /// <summary>Bridge infill angle in degrees. Range [0, 360].</summary>
        public ValueInfoLimit<double> BridgeInfillAngle
        {
            get;
            set;
        } = new ValueInfoLimit<double>(
            ProfileEdition.Diagnostic, 0, 0, 360);
        /// <summary>Extension of bridge infill into the perimeters as a
        /// line-width ratio. Range [-1, 1].</summary>
        public ValueInfoLimit<double> BridgeInfillExtendIntoPerimeterRatio
        {
            get;
            set;
        } = new ValueInfoLimit<double>(
            ProfileEdition.Diagnostic, 0, -1, 1);
        // ---- Plastic cellular infill: overhang configuration ------------

        /// <summary>Plastic infill pattern for solid overhangs. Range [0, 4].</summary>
        public ValueInfoLimit<int> OverhangInfillPattern { get; set; } = new ValueInfoLimit<int>(ProfileEdition.Universal, 0, 0, 4);

        /// <summary>Extrusion/flow multiplier for solid overhangs.</summary>
        public ValueInfoLimit<double> OverhangExtrusionMultP { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 1, 0.1, 2);

        /// <summary>Line width coefficient for solid overhangs.</summary>
        public ValueInfoLimit<double> OverhangEWCoeff { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 1, 0.1, 2);

        /// <summary>Absolute solid-overhang line width in mm.</summary>
        public ValueInfoLimit<double> OverhangEWMM { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 0.4, 0.01, 2);

        /// <summary>Solid-overhang print speed in mm/min.</summary>
        public ValueInfoLimit<int> OverhangSpeed { get; set; } = new ValueInfoLimit<int>(ProfileEdition.Universal, 50, 1, 2000);

        /// <summary>Print speed in mm/min for overhangs up to 10 percent.</summary>
        public ValueInfoLimit<int> Percent10OverhangSpeed { get; set; } = new ValueInfoLimit<int>(ProfileEdition.Universal, 0, 0, 2000);

        /// <summary>Print speed in mm/min for overhangs up to 25 percent.</summary>
        public ValueInfoLimit<int> Percent25OverhangSpeed { get; set; } = new ValueInfoLimit<int>(ProfileEdition.Universal, 60, 0, 2000);

        /// <summary>Print speed in mm/min for overhangs up to 50 percent.</summary>
        public ValueInfoLimit<int> Percent50OverhangSpeed { get; set; } = new ValueInfoLimit<int>(ProfileEdition.Universal, 50, 0, 2000);

        /// <summary>Print speed in mm/min for overhangs up to 75 percent.</summary>
        public ValueInfoLimit<int> Percent75OverhangSpeed { get; set; } = new ValueInfoLimit<int>(ProfileEdition.Universal, 20, 0, 2000);

        /// <summary>Print speed in mm/min for overhangs up to 100 percent.</summary>
        public ValueInfoLimit<int> Percent100OverhangSpeed { get; set; } = new ValueInfoLimit<int>(ProfileEdition.Universal, 10, 0, 2000);

        /// <summary>True to slow down printing at overhangs.</summary>
        public ValueInfo<bool> EnableSlowDownAtOverhang { get; set; } = new ValueInfo<bool>(ProfileEdition.Universal, true);

        /// <summary>True to slow down printing where wall curl is predicted.</summary>
        public ValueInfo<bool> EnableSlowDownAtPredictedWallCurl { get; set; } = new ValueInfo<bool>(ProfileEdition.Universal, true);

        /// <summary>True to smooth wall print speed.</summary>
        public ValueInfo<bool> EnableWallSpeedSmoothing { get; set; } = new ValueInfo<bool>(ProfileEdition.Universal, true);

        /// <summary>Wall speed smoothing coefficient. Range [0, 1000].</summary>
        public ValueInfoLimit<double> WallSpeedSmoothingCoefficient { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 80, 0, 1000);

        /// <summary>True to slow down printing over a height range.</summary>
        public ValueInfo<bool> EnableHeightSlowdown { get; set; } = new ValueInfo<bool>(ProfileEdition.Universal, DefaultEnableHeightSlowdown);

        /// <summary>Height at which the slowdown starts.</summary>
        public ValueInfoLimit<double> SlowdownStartHeight { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, DefaultSlowdownStartHeight, MinimumSlowdownHeight, MaximumSlowdownHeight);

        /// <summary>Print speed at the slowdown start height.</summary>
        public ValueInfoLimit<double> SlowdownStartSpeed { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, DefaultSlowdownStartSpeed, MinimumSlowdownSpeed, MaximumSlowdownSpeed);

        /// <summary>Height at which the slowdown ends.</summary>
        public ValueInfoLimit<double> SlowdownEndHeight { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, DefaultSlowdownEndHeight, MinimumSlowdownHeight, MaximumSlowdownHeight);

        /// <summary>Print speed at the slowdown end height.</summary>
        public ValueInfoLimit<double> SlowdownEndSpeed { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, DefaultSlowdownEndSpeed, MinimumSlowdownSpeed, MaximumSlowdownSpeed);

        /// <summary>Infill angle for solid overhangs. Range [0, 360].</summary>
        public ValueInfoLimit<double> OverhangInfillAngle
        {
            get;
            set;
        } = new ValueInfoLimit<double>(
            ProfileEdition.Diagnostic, 0, 0, 360);
        /// <summary>Extension of overhang infill into the perimeters as a
        /// line-width ratio. Range [-1, 1].</summary>
        public ValueInfoLimit<double> OverhangInfillExtendIntoPerimeterRatio
        {
            get;
            set;
        } = new ValueInfoLimit<double>(
            ProfileEdition.Diagnostic, 0, -1, 1);
        /// <summary>Plastic infill pattern used when fiber infill is replaced
        /// by solid plastic infill. Range [0, 4].</summary>
        public ValueInfoLimit<int> ReplaceFiberPlasticSolidInfillPattern { get; set; } = new ValueInfoLimit<int>(ProfileEdition.Universal, 0, 0, 4);

        /// <summary>Extrusion/flow multiplier for plastic infill that replaces
        /// fiber infill. Range [0.1, 2].</summary>
        public ValueInfoLimit<double> ReplaceFiberPlasticSolidExtrusionMultP { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 1, 0.1, 2);

        /// <summary>Line width coefficient for plastic infill that replaces
        /// fiber infill. Range [0.1, 2].</summary>
        public ValueInfoLimit<double> ReplaceFiberPlasticSolidEWCoeff { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 1, 0.1, 2);

        /// <summary>Absolute extrusion line width in mm for plastic infill that
        /// replaces fiber infill. Range [0.01, 2].</summary>
        public ValueInfoLimit<double> ReplaceFiberPlasticSolidEWMM { get; set; } = new ValueInfoLimit<double>(ProfileEdition.Universal, 0.4, 0.01, 2);

        /// <summary>Print speed of plastic solid-infill passes that replace
        /// fiber infill, in mm/min. Range [1, 2000].</summary>
        public ValueInfoLimit<int> ReplaceFiberPlasticSolidSpeed { get; set; } = new ValueInfoLimit<int>(ProfileEdition.Universal, 50, 1, 2000);

        /// <summary>Infill angle for plastic infill that replaces fiber infill.
        /// Range [0, 360].</summary>
        public ValueInfoLimit<double> ReplaceFiberPlasticSolidInfillAngle
        {
            get;
            set;
        } = new ValueInfoLimit<double>(
            ProfileEdition.Diagnostic, 0, 0, 360);
        /// <summary>Per-layer infill angle step for plastic infill that replaces
        /// fiber infill. Range [-360, 360].</summary>
        public ValueInfoLimit<double>
            ReplaceFiberPlasticSolidInfillAngleStep
        {
            get;
            set;
        } = new ValueInfoLimit<double>(
            ProfileEdition.Diagnostic, 45, -360, 360);
        /// <summary>Extension of plastic infill that replaces fiber infill into
        /// the perimeters as a line-width ratio. Range [-1, 1].</summary>
        public ValueInfoLimit<double>
            ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatio
        {
            get;
            set;
        } = new ValueInfoLimit<double>(
            ProfileEdition.Diagnostic, 0, -1, 1);
        /// <summary>When true, micro-infill is also used in the top skin.</summary>
        public ValueInfo<bool> TopUseMicroInfill { get; set; } = new ValueInfo<bool>(ProfileEdition.Universal, false);

        /// <summary>True to place the fiber seam on the longest edge end;
        /// false to place it on the shortest edge end.</summary>
        public ValueInfo<bool> PutFiberSeamOnLongestEdgeEnd { get; set; } = new ValueInfo<bool>(ProfileEdition.Universal, false);

        // ---- Plastic / fiber seam adjustment ---------------------------
        /// <summary>Enable switch for the seam start position in the plastic state.</summary>
        public ValueInfo<bool> EnableAdjustSeamStartPositionPlastic
        {
            get;
            set;
        } = new ValueInfo<bool>(
                ProfileEdition.Universal, false);
        /// <summary>Seam start position offset in the plastic state. Range [-1, 1].</summary>
        public ValueInfoLimit<double> SeamStartPositionOffsetPlastic
        {
            get;
            set;
        } = new ValueInfoLimit<double>(
            ProfileEdition.Universal, 0.25, -1, 1);
        /// <summary>Seam start position type in the plastic state. Range [0, 1].</summary>
        public ValueInfoLimit<int> SeamStartPositionTypePlastic
        {
            get;
            set;
        } = new ValueInfoLimit<int>(
            ProfileEdition.Universal, 0, 0, 1);
        /// <summary>Enable switch for the seam distribution position in the plastic state.</summary>
        public ValueInfo<bool> EnableAdjustSeamDistributionPositionPlastic
        {
            get;
            set;
        } = new ValueInfo<bool>(
            ProfileEdition.Universal, false);
        /// <summary>Seam distribution position offset in the plastic state. Range [-1, 1].</summary>
        public ValueInfoLimit<double> SeamDistributionPositionOffsetPlastic
        {
            get;
            set;
        } = new ValueInfoLimit<double>(
            ProfileEdition.Universal, 0.25, -1, 1);
        /// <summary>Seam distribution position type in the plastic state. Range [0, 1].</summary>
        public ValueInfoLimit<int> SeamDistributionPositionTypePlastic
        {
            get;
            set;
        } = new ValueInfoLimit<int>(
            ProfileEdition.Universal, 0, 0, 1);
        /// <summary>Enable switch for the seam start position in the fiber state.</summary>
        public ValueInfo<bool> EnableAdjustSeamStartPositionFiber
        {
            get;
            set;
        } = new ValueInfo<bool>(
            ProfileEdition.Universal, false);
        /// <summary>Seam start position offset in the fiber state. Range [-1, 1].</summary>
        public ValueInfoLimit<double> SeamStartPositionOffsetFiber
        {
            get;
            set;
        } = new ValueInfoLimit<double>(
            ProfileEdition.Universal, 0.25, -1, 1);
        /// <summary>Seam start position type in the fiber state. Range [0, 1].</summary>
        public ValueInfoLimit<int> SeamStartPositionTypeFiber
        {
            get;
            set;
        } = new ValueInfoLimit<int>(
            ProfileEdition.Universal, 0, 0, 1);
        /// <summary>Enable switch for the seam distribution position in the fiber state.</summary>
        public ValueInfo<bool> EnableAdjustSeamDistributionPositionFiber
        {
            get;
            set;
        } = new ValueInfo<bool>(
            ProfileEdition.Universal, false);
        /// <summary>Seam distribution position offset in the fiber state. Range [-1, 1].</summary>
        public ValueInfoLimit<double> SeamDistributionPositionOffsetFiber
        {
            get;
            set;
        } = new ValueInfoLimit<double>(
            ProfileEdition.Universal, 0.25, -1, 1);
        /// <summary>Seam distribution position type in the fiber state. Range [0, 1].</summary>
        public ValueInfoLimit<int> SeamDistributionPositionTypeFiber
        {
            get;
            set;
        } = new ValueInfoLimit<int>(
            ProfileEdition.Universal, 0, 0, 1);

        #region Support Generation Settings

        /// <summary>True to enable support generation.</summary>
        public ValueInfo<bool> GenerateSupport
        {
            get;
            set;
        } = new(ProfileEdition.All, false);

        /// <summary>Plastic extrusion multiplier for supports. Range [0.1, 10].</summary>
        public ValueInfoLimit<double> SupportExtrusionMultP
        {
            get;
            set;
        } = new(
            ProfileEdition.Universal, 1.0, 0.1, 10);
        /// <summary>Line width coefficient for supports. Range [0.1, 10].</summary>
        public ValueInfoLimit<double> SupportEWCoeff
        {
            get;
            set;
        } = new(
            ProfileEdition.Universal, 1.0, 0.1, 10);
        /// <summary>Absolute support line width in mm. Range [0.01, 2].</summary>
        public ValueInfoLimit<double> SupportEWMM
        {
            get;
            set;
        } = new(
            ProfileEdition.Universal, 0.4, 0.01, 2);
        /// <summary>Fill type for the support main pattern.</summary>
        public ValueInfo<SupportInfillType> SupportFillType
        {
            get;
            set;
        } = new(
            ProfileEdition.Universal,
            SupportInfillType.Hexagon);
        /// <summary>Support base pattern spacing. Range [0, 20].</summary>
        public ValueInfoLimit<double> SupportBasePatternSpacing
        {
            get;
            set;
        } = new(
            ProfileEdition.Diagnostic, 2.5, 0, 20);
        /// <summary>Tree support top interface spacing. Range [0, 20].</summary>
        public ValueInfoLimit<double> TreeSupportTopInterfaceSpacing
        {
            get;
            set;
        } = new(
            ProfileEdition.Diagnostic, 0.5, 0, 20);
        /// <summary>Tree support bottom interface spacing. Range [0, 20].</summary>
        public ValueInfoLimit<double> TreeSupportBottomInterfaceSpacing
        {
            get;
            set;
        } = new(
            ProfileEdition.Diagnostic, 0.5, 0, 20);
        /// <summary>Classic support base pattern spacing. Range [0, 20].</summary>
        public ValueInfoLimit<double> ClassicSupportBasePatternSpacing
        {
            get;
            set;
        } = new(
            ProfileEdition.Diagnostic, 2.5, 0, 20);
        /// <summary>Classic support top interface spacing. Range [0, 20].</summary>
        public ValueInfoLimit<double> ClassicSupportTopInterfaceSpacing
        {
            get;
            set;
        } = new(
            ProfileEdition.Diagnostic, 0.5, 0, 20);
        /// <summary>Classic support bottom interface spacing. Range [0, 20].</summary>
        public ValueInfoLimit<double> ClassicSupportBottomInterfaceSpacing
        {
            get;
            set;
        } = new(
            ProfileEdition.Diagnostic, 0.5, 0, 20);
        /// <summary>Interface fill type for classic support interface passes. Range [0, 3].</summary>
        public ValueInfoLimit<int>
            ClassicInterfaceSupportInfillType
        {
            get;
            set;
        } = new(
            ProfileEdition.Universal,
            0, 0, 3);
        /// <summary>Classic support interface fill angle. Range [0, 359].</summary>
        public ValueInfoLimit<double>
            ClassicSupportInterfaceFillAngle
        {
            get;
            set;
        } = new(
            ProfileEdition.Diagnostic,
            45.0, 0.0, 359.0);
        /// <summary>Classic support interface fill angle step. Range [-360, 360].</summary>
        public ValueInfoLimit<double>
            ClassicSupportInterfaceFillAngleStep
        {
            get;
            set;
        } = new(
            ProfileEdition.Diagnostic,
            90.0, -360.0, 360.0);
        /// <summary>Support threshold angle in degrees. Range [0, 90].</summary>
        public ValueInfoLimit<int>
            SupportThresholdAngleDegree
        {
            get;
            set;
        } = new(
            ProfileEdition.Diagnostic,
            30, 0, 90);
        /// <summary>Classic support top Z distance. Range [0, 10].</summary>
        public ValueInfoLimit<double> ClassicSupportTopZDistance
        {
            get;
            set;
        } = new(
            ProfileEdition.Diagnostic, 0.2, 0.0, 10);
        /// <summary>Classic support bottom Z distance. Range [0, 10].</summary>
        public ValueInfoLimit<double> ClassicSupportBottomZDistance
        {
            get;
            set;
        } = new(
            ProfileEdition.Diagnostic, 0.2, 0.0, 10);

        /// <summary>True to use an independent layer height for classic supports.</summary>
        public ValueInfo<bool> ClassicSupportUseIndependentLayerHeight
        {
            get;
            set;
        } = new(ProfileEdition.Diagnostic, true);
        /// <summary>Minimum independent classic support layer height in mm. Range [0.01, 2].</summary>
        public ValueInfoLimit<double>
            ClassicSupportMinLayerHeight
        {
            get;
            set;
        } = new(
            ProfileEdition.Diagnostic, 0.08, 0.01, 2);
        /// <summary>Maximum independent classic support layer height in mm. Range [0.01, 2].</summary>
        public ValueInfoLimit<double>
            ClassicSupportMaxLayerHeight
        {
            get;
            set;
        } = new(
            ProfileEdition.Diagnostic, 0.28, 0.01, 2);
        /// <summary>
        /// This boolean limit is not range-checked by the reflection loop, which enforces only
        /// double and int limits.
        /// </summary>
        public ValueInfo<bool> ClassicSupportRemoveSmallOverhang
        {
            get;
            set;
        } = new(
            ProfileEdition.Diagnostic, true);
        /// <summary>Classic support wall count. Range [0, 2].</summary>
        public ValueInfoLimit<int>
            ClassicSupportWallCount
        {
            get;
            set;
        } = new(
            ProfileEdition.Diagnostic, 0, 0, 2);

        // ---- Hybrid support ---------------------------------------------
        public ValueInfoLimit<int> HybridSupportMode { get; set; } = new(ProfileEdition.Diagnostic, 3, 1, 3);
        public ValueInfo<bool> HybridSupportOnBuildPlateOnly { get; set; } = new(ProfileEdition.Diagnostic, false);
        public ValueInfoLimit<int> HybridSupportThresholdAngleDegree { get; set; } = new(ProfileEdition.Diagnostic, 30, 0, 90);
        public ValueInfo<bool> HybridSupportCriticalRegionsOnly { get; set; } = new(ProfileEdition.Diagnostic, false);
        public ValueInfo<bool> HybridSupportRemoveSmallOverhangs { get; set; } = new(ProfileEdition.Diagnostic, true);
        public ValueInfoLimit<double> HybridSupportExpansion { get; set; } = new(ProfileEdition.Diagnostic, 0, 0, 20);
        public ValueInfoLimit<double> HybridSupportXYDistance { get; set; } = new(ProfileEdition.Diagnostic, 0.4, 0, 10);
        public ValueInfoLimit<double> HybridSupportTopZDistance { get; set; } = new(ProfileEdition.Diagnostic, 0.2, 0, 10);
        public ValueInfoLimit<double> HybridSupportBottomZDistance { get; set; } = new(ProfileEdition.Diagnostic, 0.2, 0, 10);
        /// <summary>
        /// When true, and the tree style is Hybrid, the hybrid minimum and maximum heights below
        /// are converted to micrometres and checked for order and line spacing.
        /// </summary>
        public ValueInfo<bool> HybridSupportUseIndependentLayerHeight { get; set; } = new(ProfileEdition.Diagnostic, true);
        /// <summary>
        /// The hybrid height defaults (0.08 and 0.28 mm) satisfy min ≤ max. They are used as
        /// fallbacks by ValidateOwnedSupportSettings when the profile lacks these properties.
        /// </summary>
        public ValueInfoLimit<double> HybridSupportMinLayerHeight { get; set; } = new(ProfileEdition.Diagnostic, 0.08, 0.01, 2);
        public ValueInfoLimit<double> HybridSupportMaxLayerHeight { get; set; } = new(ProfileEdition.Diagnostic, 0.28, 0.01, 2);
        public ValueInfo<bool> HybridSupportGenerateTopInterface { get; set; } = new(ProfileEdition.Diagnostic, true);
        public ValueInfoLimit<int> HybridSupportTopInterfaceLayerCount { get; set; } = new(ProfileEdition.Diagnostic, 2, 0, 3);
        public ValueInfo<bool> HybridSupportGenerateBottomInterface { get; set; } = new(ProfileEdition.Diagnostic, true);
        /// <summary>
        /// -1 means "use the top interface layer count", the same convention as
        /// SupportBottomInterfaceLayerCount.
        /// </summary>
        public ValueInfoLimit<int> HybridSupportBottomInterfaceLayerCount { get; set; } = new(ProfileEdition.Diagnostic, 2, -1, 3);
        public ValueInfoLimit<double> HybridTreeSupportBranchDistance { get; set; } = new(ProfileEdition.Diagnostic, 5, 1, 10);
        public ValueInfoLimit<double> HybridTreeSupportBranchDiameter { get; set; } = new(ProfileEdition.Diagnostic, 2, 1, 10);
        public ValueInfoLimit<double> HybridTreeSupportBranchAngle { get; set; } = new(ProfileEdition.Diagnostic, 45, 0, 60);
        public ValueInfoLimit<double> HybridTreeSupportBranchDiameterAngle { get; set; } = new(ProfileEdition.Diagnostic, 5, 0, 15);
        public ValueInfoLimit<int> HybridTreeSupportBodyInfillType { get; set; } = new(ProfileEdition.Diagnostic, 0, 0, 4);
        public ValueInfoLimit<int> HybridTreeSupportBodyFillDensity { get; set; } = new(ProfileEdition.Diagnostic, 15, 1, 100);
        public ValueInfoLimit<double> HybridTreeSupportBodyFillAngle { get; set; } = new(ProfileEdition.Diagnostic, 45, 0, 360);
        public ValueInfoLimit<double> HybridTreeSupportBodyFillAngleStep { get; set; } = new(ProfileEdition.Diagnostic, 90, -360, 360);
        public ValueInfoLimit<int> HybridTreeSupportWallCount { get; set; } = new(ProfileEdition.Diagnostic, 0, 0, 2);
        public ValueInfoLimit<int> HybridClassicSupportBodyInfillType { get; set; } = new(ProfileEdition.Diagnostic, 0, 0, 2);
        public ValueInfoLimit<double> HybridClassicSupportBasePatternSpacing { get; set; } = new(ProfileEdition.Diagnostic, 2.5, 0, 20);
        public ValueInfoLimit<double> HybridClassicSupportBaseFillAngle { get; set; } = new(ProfileEdition.Diagnostic, 0, 0, 359);
        public ValueInfoLimit<int> HybridClassicSupportWallCount { get; set; } = new(ProfileEdition.Diagnostic, 0, 0, 2);
        public ValueInfoLimit<int> HybridTreeInterfaceSupportInfillType { get; set; } = new(ProfileEdition.Diagnostic, 0, 0, 3);
        public ValueInfoLimit<double> HybridTreeSupportInterfaceFillAngle { get; set; } = new(ProfileEdition.Diagnostic, 45, 0, 359);
        public ValueInfoLimit<double> HybridTreeSupportInterfaceFillAngleStep { get; set; } = new(ProfileEdition.Diagnostic, 90, -360, 360);
        public ValueInfoLimit<double> HybridTreeSupportTopInterfaceSpacing { get; set; } = new(ProfileEdition.Diagnostic, 0.5, 0, 20);
        public ValueInfoLimit<double> HybridTreeSupportBottomInterfaceSpacing { get; set; } = new(ProfileEdition.Diagnostic, 0.5, 0, 20);
        public ValueInfoLimit<int> HybridClassicInterfaceSupportInfillType { get; set; } = new(ProfileEdition.Universal, 0, 0, 3);
        public ValueInfoLimit<double> HybridClassicSupportTopInterfaceSpacing { get; set; } = new(ProfileEdition.Diagnostic, 0.5, 0, 20);
        public ValueInfoLimit<double> HybridClassicSupportBottomInterfaceSpacing { get; set; } = new(ProfileEdition.Diagnostic, 0.5, 0, 20);
        public ValueInfo<bool> HybridTreeSupportAutoBrim { get; set; } = new(ProfileEdition.Diagnostic, true);
        public ValueInfoLimit<double> HybridTreeSupportBrimWidth { get; set; } = new(ProfileEdition.Diagnostic, 3, 0, 10);
        public ValueInfo<bool> HybridClassicSupportAutoBrim { get; set; } = new(ProfileEdition.Diagnostic, false);
        public ValueInfoLimit<double> HybridClassicSupportBrimWidth { get; set; } = new(ProfileEdition.Diagnostic, 2, 0, 10);

        // ---- Organic tree support ---------------------------------------
        public ValueInfoLimit<int> OrganicTreeSupportBodyInfillType { get; set; } = new(ProfileEdition.Diagnostic, 0, 0, 4);
        public ValueInfoLimit<int> OrganicTreeSupportBodyFillDensity { get; set; } = new(ProfileEdition.Diagnostic, 15, 1, 100);
        public ValueInfoLimit<double> OrganicTreeSupportBodyFillAngle { get; set; } = new(ProfileEdition.Diagnostic, 45, 0, 360);
        public ValueInfoLimit<double> OrganicTreeSupportBodyFillAngleStep { get; set; } = new(ProfileEdition.Diagnostic, 90, -360, 360);
        /// <summary>
        /// The range [1, 3] matches the accepted modes of ValidateClassicSupportMode.
        /// </summary>
        public ValueInfoLimit<int> OrganicTreeSupportMode { get; set; } = new(ProfileEdition.Diagnostic, 3, 1, 3);
        public ValueInfoLimit<double> OrganicTreeSupportExpansion { get; set; } = new(ProfileEdition.Diagnostic, 0, 0, 20);
        public ValueInfo<bool> OrganicTreeSupportAutoBrim { get; set; } = new(ProfileEdition.Diagnostic, true);
        public ValueInfoLimit<double> OrganicTreeSupportBrimWidth { get; set; } = new(ProfileEdition.Diagnostic, 3, 0, 10);
        public ValueInfoLimit<double> OrganicTreeSupportInterfaceFillAngle { get; set; } = new(ProfileEdition.Diagnostic, 45, 0, 359);
        public ValueInfoLimit<double> OrganicTreeSupportInterfaceFillAngleStep { get; set; } = new(ProfileEdition.Diagnostic, 90, -360, 360);
        public ValueInfoLimit<double> OrganicTreeSupportBranchDiameterAngle { get; set; } = new(ProfileEdition.Diagnostic, 5, 0, 15);
        public ValueInfoLimit<int> OrganicTreeSupportWallCount { get; set; } = new(ProfileEdition.Diagnostic, 0, 0, 2);
        public ValueInfoLimit<double> OrganicTreeSupportXYDistance { get; set; } = new(ProfileEdition.Diagnostic, 0.4, 0, 10);
        public ValueInfoLimit<double> OrganicTreeSupportTopZDistance { get; set; } = new(ProfileEdition.Diagnostic, 0.2, 0, 10);
        public ValueInfoLimit<double> OrganicTreeSupportBottomZDistance { get; set; } = new(ProfileEdition.Diagnostic, 0.2, 0, 10);
        public ValueInfoLimit<int> OrganicTreeInterfaceSupportInfillType { get; set; } = new(ProfileEdition.Diagnostic, 0, 0, 3);
        public ValueInfoLimit<double> OrganicTreeSupportTopInterfaceSpacing { get; set; } = new(ProfileEdition.Diagnostic, 0.5, 0, 20);
        public ValueInfoLimit<double> OrganicTreeSupportBottomInterfaceSpacing { get; set; } = new(ProfileEdition.Diagnostic, 0.5, 0, 20);
        public ValueInfoLimit<int> OrganicTreeSupportTopInterfaceLayerCount { get; set; } = new(ProfileEdition.Diagnostic, 2, 0, 3);
        public ValueInfoLimit<int> OrganicTreeSupportBottomInterfaceLayerCount { get; set; } = new(ProfileEdition.Diagnostic, 2, -1, 3);

        // ---- General support --------------------------------------------
        public ValueInfoLimit<double> SupportFillDensity { get; set; } = new(ProfileEdition.Diagnostic, 2.5, 0, double.MaxValue);
        public ValueInfoLimit<double> ClassicSupportBaseFillAngle { get; set; } = new(ProfileEdition.Diagnostic, 0, 0, 359);
        public ValueInfoLimit<int> SupportShellLoopsCount { get; set; } = new(ProfileEdition.Diagnostic, 0, 0, 2);
        public ValueInfoLimit<int> SupportSpeed { get; set; } = new(ProfileEdition.Universal, 40, 1, 200);
        public ValueInfo<bool> SupportDoAirgaps { get; set; } = new(ProfileEdition.Diagnostic, true);
        public ValueInfoLimit<int> SupportAirGapTop { get; set; } = new(ProfileEdition.Diagnostic, 30, 0, 90);
        /// <summary>
        /// Uses the same open-ended upper bound as SupportFillDensity: only negative and non-finite
        /// values are reset.
        /// </summary>
        public ValueInfoLimit<double> SupportAirGapBottom { get; set; } = new(ProfileEdition.Diagnostic, 0.5, 0, double.MaxValue);
        public ValueInfoLimit<double> ClassicSupportXYDistance { get; set; } = new(ProfileEdition.Diagnostic, 0.4, 0, 10);
        public ValueInfoLimit<double> SupportObjectFirstLayerGap { get; set; } = new(ProfileEdition.Diagnostic, 0.2, 0, 10);
        public ValueInfoLimit<double> ClassicSupportExpansion { get; set; } = new(ProfileEdition.Diagnostic, 0, -20, 20);
        public ValueInfoLimit<double> TreeSupportExpansion { get; set; } = new(ProfileEdition.Diagnostic, 0, 0, 20);
        public ValueInfoLimit<double> SelfSupportDistanceCoeff { get; set; } = new(ProfileEdition.Diagnostic, 50, 0, 100);
        public ValueInfo<bool> GenerateInternalSupport { get; set; } = new(ProfileEdition.Diagnostic, true);

        // ---- Wipe tower -------------------------------------------------
        public ValueInfo<bool> GenerateWipeTower { get; set; } = new(ProfileEdition.Universal, false);
        public ValueInfoLimit<double> WipeTowerPosX { get; set; } = new(ProfileEdition.Universal, 20, 0, 2000);
        public ValueInfoLimit<double> WipeTowerPosY { get; set; } = new(ProfileEdition.Universal, 30, 0, 2000);
        public ValueInfoLimit<double> WipeTowerWidth { get; set; } = new(ProfileEdition.Universal, 10, 1, 2000);
        public ValueInfoLimit<double> WipeTowerLength { get; set; } = new(ProfileEdition.Universal, 10, 1, 2000);
        public ValueInfoLimit<int> WipeTowerLoopsCount { get; set; } = new(ProfileEdition.Universal, 4, 1, 100);
        public ValueInfoLimit<int> WipeTowerBrimLoopsCount { get; set; } = new(ProfileEdition.Universal, 24, 5, 100);
        public ValueInfoLimit<int> InfillSTopLayerCount { get; set; } = new(ProfileEdition.Universal, 24, 0, 100);
        public ValueInfoLimit<int> InfillSBottomLayerCount { get; set; } = new(ProfileEdition.Universal, 24, 0, 100);

        /// <summary>
        /// The value is cast to TreeSupportStyle. Normal and Organic select the TreeSupport
        /// settings and Hybrid selects the HybridSupport settings; any other style skips the
        /// layer-height and width checks.
        /// </summary>
        public ValueInfoLimit<int> CurrentTreeSupportStyle
        {
            get;
            set;
        } = new(
            ProfileEdition.Universal,
            0, 0, 3);
        /// <summary>
        /// The value is read as an int and cast to SupportType in
        /// ValidateIndependentSupportLayerHeightFlows. Only the Normal and Tree values lead to
        /// further checks there.
        /// </summary>
        public ValueInfoLimit<int> CurrentSupportType
        {
            get;
            set;
        } = new(
            ProfileEdition.Universal,
            1, 0, 1);
        /// <summary>Normal-support style. Range [0, 2].</summary>
        public ValueInfoLimit<int> CurrentNormalSupportStyle
        {
            get;
            set;
        } = new(
            ProfileEdition.Universal, 1, 0, 2);

        /// <summary>Classic support mode: 1 = Automatic, 2 = Manual, 3 = Hybrid.</summary>
        public ValueInfoLimit<int>
            ClassicSupportMode
        {
            get;
            set;
        } = new(
            ProfileEdition.Diagnostic, 3, 1, 3);
        /// <summary>Classic support body infill type. Range [0, 2].</summary>
        public ValueInfoLimit<int>
            ClassicSupportBodyInfillType
        {
            get;
            set;
        } = new(
            ProfileEdition.Diagnostic,
            0, 0, 2);
        /// <summary>Tree-support threshold angle in degrees. Range [1, 90].</summary>
        public ValueInfoLimit<int>
            TreeSupportThresholdAngle
        {
            get;
            set;
        } = new(
            ProfileEdition.Universal, 30, 1, 90);
        /// <summary>Tree support branch distance. Range [1, 10].</summary>
        public ValueInfoLimit<double> TreeSupportBranchDistance
        {
            get;
            set;
        } = new(
            ProfileEdition.Diagnostic, 5.0, 1.0, 10.0);
        /// <summary>Tree support branch diameter. Range [1, 10].</summary>
        public ValueInfoLimit<double> TreeSupportBranchDiameter
        {
            get;
            set;
        } = new(
            ProfileEdition.Diagnostic, 2.0, 1.0, 10.0);
        /// <summary>Tree support branch angle in degrees. Range [0, 60].</summary>
        public ValueInfoLimit<double> TreeSupportBranchAngle
        {
            get;
            set;
        } = new(
            ProfileEdition.Diagnostic, 45.0, 0.0, 60.0);
        /// <summary>Tree support branch diameter angle. Range [0, 15].</summary>
        public ValueInfoLimit<double>
            TreeSupportBranchDiameterAngle
        {
            get;
            set;
        } = new(
            ProfileEdition.Diagnostic,
            5.0, 0.0, 15.0);
        /// <summary>Tree support XY distance. Range [0, 10].</summary>
        public ValueInfoLimit<double> TreeSupportXYDistance
        {
            get;
            set;
        } = new(
            ProfileEdition.Diagnostic, 0.4, 0, 10);
        public ValueInfo<bool> TreeSupportAutoBrim
        {
            get;
            set;
        } = new(
            ProfileEdition.Diagnostic, true);
        public ValueInfo<bool> ClassicSupportAutoBrim
        {
            get;
            set;
        } = new(
            ProfileEdition.Diagnostic, false);
        /// <summary>Tree support brim width. Range [0, 10].</summary>
        public ValueInfoLimit<double> TreeSupportBrimWidth
        {
            get;
            set;
        } = new(
            ProfileEdition.Diagnostic, 3, 0, 10);
        /// <summary>Classic support brim width. Range [0, 10].</summary>
        public ValueInfoLimit<double> ClassicSupportBrimWidth
        {
            get;
            set;
        } = new(
            ProfileEdition.Diagnostic, 2, 0, 10);
        public ValueInfoLimit<double> TreeSupportTopZDistance
        {
            get;
            set;
        } = new(
            ProfileEdition.Diagnostic, 0.2, 0, 10);
        public ValueInfoLimit<double> TreeSupportBottomZDistance
        {
            get;
            set;
        } = new(
            ProfileEdition.Diagnostic, 0.2, 0, 10);
        /// <summary>True to use an independent layer height for tree supports.</summary>
        public ValueInfo<bool> TreeSupportUseIndependentLayerHeight
        {
            get;
            set;
        } = new(ProfileEdition.Diagnostic, true);
        /// <summary>Minimum independent tree support layer height in mm. Range [0.01, 2].</summary>
        public ValueInfoLimit<double>
            TreeSupportMinLayerHeight
        {
            get;
            set;
        } = new(
            ProfileEdition.Diagnostic, 0.08, 0.01, 2);
        /// <summary>Maximum independent tree support layer height in mm. Range [0.01, 2].</summary>
        public ValueInfoLimit<double>
            TreeSupportMaxLayerHeight
        {
            get;
            set;
        } = new(
            ProfileEdition.Diagnostic, 0.28, 0.01, 2);
        public ValueInfoLimit<double> TreeSupportInterfaceFillAngle { get; set; } = new(ProfileEdition.Diagnostic, 45, 0, 359);
        public ValueInfoLimit<double> TreeSupportInterfaceFillAngleStep { get; set; } = new(ProfileEdition.Diagnostic, 90, -360, 360);
        public ValueInfoLimit<int> TreeSupportBodyInfillType { get; set; } = new(ProfileEdition.Diagnostic, 0, 0, 4);
        public ValueInfoLimit<int> TreeSupportHybridNormalFillType { get; set; } = new(ProfileEdition.Diagnostic, 1, 0, 1);
        public ValueInfoLimit<int> TreeSupportBodyFillDensity { get; set; } = new(ProfileEdition.Diagnostic, 15, 1, 100);
        public ValueInfoLimit<double> TreeSupportBodyFillAngle { get; set; } = new(ProfileEdition.Diagnostic, 45, 0, 360);
        public ValueInfoLimit<double> TreeSupportBodyFillAngleStep { get; set; } = new(ProfileEdition.Diagnostic, 90, -360, 360);
        public ValueInfoLimit<int> TreeSupportWallCount { get; set; } = new(ProfileEdition.Diagnostic, 0, 0, 2);
        /// <summary>Tree support mode. Range [1, 3].</summary>
        public ValueInfoLimit<int> TreeSupportMode
        {
            get;
            set;
        } = new(
            ProfileEdition.Diagnostic, 3, 1, 3);
        public ValueInfo<bool> TreeSupportCriticalRegionsOnly
        {
            get;
            set;
        } = new(
            ProfileEdition.Diagnostic, false);
        public ValueInfo<bool> TreeSupportRemoveSmallOverhangs
        {
            get;
            set;
        } = new(
            ProfileEdition.Diagnostic, true);
        /// <summary>Organic tree support branch angle. Range [0, 60].</summary>
        public ValueInfoLimit<double>
            OrganicTreeSupportBranchAngle
        {
            get;
            set;
        } = new(
            ProfileEdition.Diagnostic, 40.0, 0.0, 60.0);
        /// <summary>Organic tree support preferred branch angle. Range [10, 85].</summary>
        public ValueInfoLimit<double>
            OrganicTreeSupportPreferredBranchAngle
        {
            get;
            set;
        } = new(
            ProfileEdition.Diagnostic, 25.0, 10.0, 85.0);
        /// <summary>Organic tree support branch distance. Range [1, 10].</summary>
        public ValueInfoLimit<double>
            OrganicTreeSupportBranchDistance
        {
            get;
            set;
        } = new(
            ProfileEdition.Diagnostic, 1.0, 1.0, 10.0);
        /// <summary>Organic tree support branch diameter. Range [1, 10].</summary>
        public ValueInfoLimit<double>
            OrganicTreeSupportBranchDiameter
        {
            get;
            set;
        } = new(
            ProfileEdition.Diagnostic, 2.0, 1.0, 10.0);
        /// <summary>Organic tree support tip diameter. Range [0.1, 100].</summary>
        public ValueInfoLimit<double>
            OrganicTreeSupportTipDiameter
        {
            get;
            set;
        } = new(
            ProfileEdition.Diagnostic, 0.8, 0.1, 100.0);
        /// <summary>Top density for organic tree supports in percent. Range [5, 35].</summary>
        public ValueInfoLimit<int> OrganicTreeSupportTopDensity
        {
            get;
            set;
        } = new(
            ProfileEdition.Diagnostic, 30, 5, 35);
        /// <summary>Inset X print order index. Range [0, 100].</summary>
        public ValueInfoLimit<int> InsetXFCalcOrder
        {
            get;
            set;
        } = new(
            ProfileEdition.Universal, 0, 0, 100);
        public ValueInfo<bool> MustGenerateFiberPerimeters
        {
            get;
            set;
        } = new(
            ProfileEdition.Universal, false);
        public ValueInfo<bool> EnableArcFitting
        {
            get;
            set;
        } = new(
            ProfileEdition.Universal, false);
        public ValueInfo<bool> IsSpiralVase
        {
            get;
            set;
        } = new(
            ProfileEdition.Universal, false);
        /// <summary>Extension of plastic cellular infill into the perimeters as a line-width ratio. Range [-1, 1].</summary>
        public ValueInfoLimit<double>
            InfillExtendIntoPerimeterRatioPlasticCellular
        {
            get;
            set;
        } = new(
            ProfileEdition.Universal, 0.25, -1, 1);
        /// <summary>Plastic extrusion compensation ratio. Range [0.01, 2].</summary>
        public ValueInfoLimit<double>
            PlasticExtrusionCompensationRatio
        {
            get;
            set;
        } = new(
            ProfileEdition.Universal, 1.0, 0.01, 2.0);
        /// <summary>Fiber extrusion compensation ratio. Range [0.01, 2].</summary>
        public ValueInfoLimit<double>
            FiberExtrusionCompensationRatio
        {
            get;
            set;
        } = new(
            ProfileEdition.Universal, 1.0, 0.01, 2.0);
        #endregion
    }
}
