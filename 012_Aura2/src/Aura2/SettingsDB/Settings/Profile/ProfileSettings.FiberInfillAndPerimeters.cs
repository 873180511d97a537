/*
 * Declares the fiber infill and fiber perimeter settings of the profile and parses a
 * semicolon-separated angle string into whole numbers. Each setting is a ValueMaxMin or
 * ValueSimple wrapper tagged with its data names, a default, optional bounds and the editions it
 * is listed for. The protected setters block outside assignment, and [JsonProperty] lets
 * Newtonsoft.Json still fill them on deserialization. CheckAngles does the parsing, while
 * CheckAngleList and GetTrueAngles run it on the Total string that SettingsSummarizer computes for
 * this profile.
 */
using System;
using System.Collections.Generic;
using Aura2.SettingsDB.Attributes;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.ValueGeneric;
using Aura2.LM.Enums;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Newtonsoft.Json;
using static Aura2.LM.Enums.Edition;
using Aura2.Aura.Models.Enums;
using Edition = Aura2.LM.Enums.Edition;

namespace Aura2.SettingsDB.Settings.Profile
{
    public partial class ProfileSettings : BaseSettings, IBelmetoApproved, IBaseSettingsWithName, ILicensedSettings
    {
        /// <summary>
        /// Default 1.1 lies inside the 0.01–1.5 bounds, so a fresh profile starts at a valid value;
        /// this property and the next four list only the OPEN edition.
        /// </summary>
        [DataName("FiberAfterCutExtrusionMultP")]
        [DataNameOver("FiberAfterCutExtrusionMultPOver")]
        [Default(1.1)]
        [MinValue(0.01)]
        [MaxValue(1.5d)]
        [Edition(OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> FiberAfterCutExtrusionMultP { get; protected set; }
        /// <summary>
        /// The plastic and fiber compensation ratios share the same bounds (0.01–2.0) and default
        /// (1.0).
        /// </summary>
        [DataName("PlasticExtrusionCompensationRatio")]
        [DataNameOver("PlasticExtrusionCompensationRatioOver")]
        [Default(1.0)]
        [MinValue(0.01)]
        [MaxValue(2.0)]
        [Edition(OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> PlasticExtrusionCompensationRatio { get; protected set; }

        [DataName("FiberExtrusionCompensationRatio")]
        [DataNameOver("FiberExtrusionCompensationRatioOver")]
        [Default(1.0)]
        [MinValue(0.01)]
        [MaxValue(2.0)]
        [Edition(OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> FiberExtrusionCompensationRatio { get; protected set; }

        /// <summary>
        /// This property and NozzleContactRadiusExtended below share the default 1.2 and the bounds
        /// 0–10, so a zero radius is allowed.
        /// </summary>
        [DataName("NozzleContactRadius")]
        [DataNameOver("NozzleContactRadiusOver")]
        [Default(1.2)]
        [MinValue(0.0)]
        [MaxValue(10.0)]
        [Edition(OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> NozzleContactRadius { get; protected set; }

        [DataName("NozzleContactRadiusExtended")]
        [DataNameOver("NozzleContactRadiusExtendedOver")]
        [Default(1.2)]
        [MinValue(0.0)]
        [MaxValue(10.0)]
        [Edition(OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> NozzleContactRadiusExtended { get; protected set; }

        /// <summary>
        /// From here down to InfillFSolidAngleList every setting lists NEAT, EXT and OPEN, combined
        /// as flags with bitwise OR.
        /// </summary>
        [DataName("GenerateFiberInfill")]
        [DataNameOver("GenerateFiberInfillOver")]
        [Default(false)]
        [Edition(NEAT | EXT | OPEN)]
        [JsonProperty]
        public ValueSimple<bool> GenerateFiberInfill { get; protected set; }

        /// <summary>
        /// Selects the fiber infill pattern and defaults to CELLULAR_ISOGRID; the density and angle
        /// settings below are grouped per pattern by their names.
        /// </summary>
        [DataName("InfillFType")]
        [DataNameOver("InfillFTypeOver")]
        [Default(FiberInfillType.CELLULAR_ISOGRID)]
        [Edition(NEAT | EXT | OPEN)]
        [JsonProperty]
        public ValueSimple<FiberInfillType> InfillFType { get; protected set; }

        /// <summary>
        /// Each pattern's fill density shares the same range of 0–80 with a default of 30, so the
        /// upper bound is below 100.
        /// </summary>
        [DataName("InfillFRhombicFillDensity")]
        [DataNameOver("InfillFRhombicFillDensityOver")]
        [Default(30)]
        [MinValue(0)]
        [MaxValue(80)]
        [Edition(NEAT | EXT | OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InfillFRhombicFillDensity { get; protected set; }

        [DataName("InfillFRhombicFirstRibAngle")]
        [DataNameOver("InfillFRhombicFirstRibAngleOver")]
        [Default(0)]
        [MinValue(0)]
        [MaxValue(180)]
        [Edition(NEAT | EXT | OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InfillFRhombicFirstRibAngle { get; protected set; }

        [DataName("InfillFRhombicSecondRibAngle")]
        [DataNameOver("InfillFRhombicSecondRibAngleOver")]
        [Default(90)]
        [MinValue(0)]
        [MaxValue(180)]
        [Edition(NEAT | EXT | OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InfillFRhombicSecondRibAngle { get; protected set; }

        [DataName("InfillFAnisogridFillDensity")]
        [DataNameOver("InfillFAnisogridFillDensityOver")]
        [Default(30)]
        [MinValue(0)]
        [MaxValue(80)]
        [Edition(NEAT | EXT | OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InfillFAnisogridFillDensity { get; protected set; }

        [DataName("InfillFAnisogridFillAngle")]
        [DataNameOver("InfillFAnisogridFillAngleOver")]
        [Default(0)]
        [MinValue(0)]
        [MaxValue(180)]
        [Edition(NEAT | EXT | OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InfillFAnisogridFillAngle { get; protected set; }

        /// <summary>
        /// Rib angles are limited to 5–170, narrower than the 0–180 range of the fill angles.
        /// </summary>
        [DataName("InfillFAnisogridRibsAngle")]
        [DataNameOver("InfillFAnisogridRibsAngleOver")]
        [Default(30)]
        [MinValue(5)]
        [MaxValue(170)]
        [Edition(NEAT | EXT | OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InfillFAnisogridRibsAngle { get; protected set; }

        [DataName("InfillFIsogridFillDensity")]
        [DataNameOver("InfillFIsogridFillDensityOver")]
        [Default(30)]
        [MinValue(0)]
        [MaxValue(80)]
        [Edition(NEAT | EXT | OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InfillFIsogridFillDensity { get; protected set; }

        [DataName("InfillFIsogridFillAngle")]
        [DataNameOver("InfillFIsogridFillAngleOver")]
        [Default(0)]
        [MinValue(0)]
        [MaxValue(180)]
        [Edition(NEAT | EXT | OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InfillFIsogridFillAngle { get; protected set; }

        [DataName("InfillFTetragridFillDensity")]
        [DataNameOver("InfillFTetragridFillDensityOver")]
        [Default(30)]
        [MinValue(0)]
        [MaxValue(80)]
        [Edition(NEAT | EXT | OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InfillFTetragridFillDensity { get; protected set; }

        [DataName("InfillFTetragridFillAngle")]
        [DataNameOver("InfillFTetragridFillAngleOver")]
        [Default(0)]
        [MinValue(0)]
        [MaxValue(180)]
        [Edition(NEAT | EXT | OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InfillFTetragridFillAngle { get; protected set; }

        [DataName("InfillFTetragridRibsAngle")]
        [DataNameOver("InfillFTetragridRibsAngleOver")]
        [Default(30)]
        [MinValue(5)]
        [MaxValue(170)]
        [Edition(NEAT | EXT | OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InfillFTetragridRibsAngle { get; protected set; }

        /// <summary>
        /// The side angle is limited to 10–89 with a default of 60.
        /// </summary>
        [DataName("InfillFTetragridSideAngle")]
        [DataNameOver("InfillFTetragridSideAngleOver")]
        [Default(60)]
        [MinValue(10)]
        [MaxValue(89)]
        [Edition(NEAT | EXT | OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InfillFTetragridSideAngle { get; protected set; }

        /// <summary>
        /// The default separates its values with '/', not the ';' that CheckAngles splits on.
        /// </summary>
        [DataName("InfillFSolidAngleList")]
        [DataNameOver("InfillFSolidAngleListOver")]
        [Default("0/60/-60")]
        [Edition(NEAT | EXT | OPEN)]
        [JsonProperty]
        public ValueSimple<string> InfillFSolidAngleList { get; protected set; }

        /// <summary>
        /// Unlike the settings above, this one lists only the EXT and OPEN editions.
        /// </summary>
        [DataName("InfillFAnisogridRibPlacement")]
        [DataNameOver("InfillFAnisogridRibPlacementOver")]
        [Default(Aura2.Aura.Models.Enums.AnisogridRibPlacement.NEAR_APEX)]
        [Edition(EXT | OPEN)]
        [JsonProperty]
        public ValueSimple<AnisogridRibPlacement> InfillFAnisogridRibPlacement { get; protected set; }

        /// <summary>
        /// Reports only whether the summarized Total string parses as an angle list, and discards
        /// the parsed values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public bool CheckAngleList()
        {
            // The angles are read from the calculated parameters, not directly from
            // InfillFSolidAngleList, so what is checked is whatever SettingsSummarizer places in
            // Total.
            var temp = SettingsSummarizer.GetCalculatedParameters(this);
            var check = CheckAngles(temp.Total, null);
            return check.Item1;
        }

        /// <summary>
        /// Returns the parsed angles, or a one-element fallback list when parsing fails, so callers
        /// always receive a non-null, non-empty list.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public List<int> GetTrueAngles()
        {
            var temp = SettingsSummarizer.GetCalculatedParameters(this);
            var check = CheckAngles(temp.Total, null);
            // Failure covers a null or empty Total as well as any segment that is not a number.
            if (!check.Item1)
            {
                // The fallback value comes from ConstantProvider.GetConstant(3) and is not derived
                // from the profile.
                return new List<int>
                {
                    ConstantProvider.GetConstant(3)
                };
            }
            return check.Item2;
        }

        /// <summary>
        /// Returns (true, values) on success; it returns (false, empty list) for null or empty
        /// input and (false, null) when a segment fails to parse, so callers must check the flag
        /// before using the list.
        /// </summary>
        public static (bool, List<int>) CheckAngles(string angleStr, CultureInfo cultureInfo = null)
        {
            // A null culture falls back to the invariant culture, where '.' is the decimal point
            // and ',' is a group separator.
            cultureInfo = cultureInfo ?? CultureInfo.InvariantCulture;

            var result = new List<int>();

            // The null test comes first so that Any() is never called on a null string.
            if (angleStr is null || !angleStr.Any())
            {
                return (false, result);
            }

            // An empty segment from ";;" or a trailing ';' fails both parses below and rejects the
            // whole string, e.g. "0;60;" gives (false, null).
            var split = angleStr.Split(';');

            foreach (var t in split)
            {

                // NumberStyles.Any permits surrounding whitespace, a sign, group separators and a
                // zero fraction, so " -60 ", "1,000" and "30.0" all parse as integers.
                var check = int.TryParse(t, System.Globalization.NumberStyles.Any, cultureInfo, out var intResult);

                if (check)
                {
                    result.Add(intResult);
                    continue;
                }

                // Only a value with a nonzero fraction, or one too large for int, reaches this
                // double parse.
                var isDouble = double.TryParse(t, System.Globalization.NumberStyles.Any, cultureInfo,
                    out var doubleResult);

                if (isDouble)
                {
                    // Math.Round defaults to rounding half to even: "45.6" gives 46, "30.5" gives
                    // 30 and "31.5" gives 32.
                    result.Add((int)Math.Round(doubleResult));
                    continue;
                }

                // One bad segment, such as "abc" in "0;abc;60", rejects the whole string even
                // after earlier segments parsed.
                return (false, null);

            }

            // Values keep their input order and duplicates are kept, e.g. "0;60;-60" gives (true,
            // [0, 60, -60]).
            return (true, result);
        }

        /// <summary>
        /// Turns fiber perimeter generation on or off and defaults to false; this property and
        /// those below list NEAT, EXT and OPEN unless they state otherwise.
        /// </summary>
        [DataName("GenerateFiberPerimeters")]
        [DataNameOver("GenerateFiberPerimetersOver")]
        [Default(false)]
        [Edition(NEAT | EXT | OPEN)]
        [JsonProperty]
        public ValueSimple<bool> GenerateFiberPerimeters { get; protected set; }
        /// <summary>
        /// The outer and inner fiber inset counts both allow 0–10000 and default to 2.
        /// </summary>
        [DataName("InsetFOuterCount")]
        [DataNameOver("InsetFOuterCountOver")]
        [Default(2)]
        [MinValue(0)]
        [MaxValue(10000)]
        [Edition(NEAT | EXT | OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InsetFOuterCount { get; protected set; }
        [DataName("InsetFInnerCount")]
        [DataNameOver("InsetFInnerCountOver")]
        [Default(2)]
        [MinValue(0)]
        [MaxValue(10000)]
        [Edition(NEAT | EXT | OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InsetFInnerCount { get; protected set; }
        /// <summary>
        /// The bounds limit this setting to exactly two values, 0 or 1, with 0 as the default.
        /// </summary>
        [DataName("InsetXFCalcOrder")]
        [DataNameOver("InsetXFCalcOrderOver")]
        [Default(0)]
        [MinValue(0)]
        [MaxValue(1)]
        [Edition(NEAT | EXT | OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InsetXFCalcOrder { get; protected set; }
        /// <summary>
        /// Stored separately from GenerateFiberPerimeters with its own data names, and also
        /// defaults to false.
        /// </summary>
        [DataName("MustGenerateFiberPerimeters")]
        [DataNameOver("MustGenerateFiberPerimetersOver")]
        [Default(false)]
        [Edition(NEAT | EXT | OPEN)]
        [JsonProperty]
        public ValueSimple<bool> MustGenerateFiberPerimeters { get; protected set; }
        /// <summary>
        /// This count and the inner count below list only EXT and OPEN, default to 1 and allow
        /// 0–10000.
        /// </summary>
        [DataName("InsetXPOuterWithFiberCount")]
        [DataNameOver("InsetXPOuterWithFiberCountOver")]
        [Default(1)]
        [MinValue(0)]
        [MaxValue(10000)]
        [Edition(EXT | OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InsetXPOuterWithFiberCount { get; protected set; }
        [DataName("InsetXPInnerWithFiberCount")]
        [DataNameOver("InsetXPInnerWithFiberCountOver")]
        [Default(1)]
        [MinValue(0)]
        [MaxValue(10000)]
        [Edition(EXT | OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InsetXPInnerWithFiberCount { get; protected set; }
        /// <summary>
        /// A double limited to 0.1–100 with a default of 0.78, listed for the OPEN edition only.
        /// </summary>
        [DataName("InsetXFEW")]
        [DataNameOver("InsetXFEWOver")]
        [Default(0.78)]
        [MinValue(0.1)]
        [MaxValue(100.0)]
        [Edition(OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> InsetXFEW { get; protected set; }
    }
}
