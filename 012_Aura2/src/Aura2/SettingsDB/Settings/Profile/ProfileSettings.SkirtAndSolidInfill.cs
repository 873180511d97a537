/*
 * Declares profile settings for fiber insets and seams, skirt generation and solid infill, each
 * held in a ValueMaxMin or ValueSimple wrapper and tagged with attributes giving its data name,
 * default, bounds and edition flags. Every stored property only reads and writes a backing member
 * of this partial class through a protected setter, so code outside the class hierarchy can read a
 * setting but replaces the wrapper only from a subclass or through Json.NET, which uses non-public
 * setters on members marked [JsonProperty]. Three [JsonIgnore] integer properties are derived on
 * each read rather than stored. Several backing members have names unrelated to their property,
 * and those members are the state these properties share with the rest of the class.
 */
using Aura2.SettingsDB.Attributes;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.ValueGeneric;
using Newtonsoft.Json;

namespace Aura2.SettingsDB.Settings.Profile
{
    public partial class ProfileSettings : BaseSettings, IBelmetoApproved, IBaseSettingsWithName, ILicensedSettings
    {

#region Infill Fiber
        /// <summary>
        /// Has a data name but no DataNameOver attribute, unlike most settings in this file; its
        /// default of 0.68 lies inside the declared range of 0.01 to 2.
        /// </summary>
        [DataName("InsetXFEWMM"), Default(0.68d), MinValue(0.01d), MaxValue(2d), Edition(LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> InsetXFEWMM
        {
            get
            {
                return boko;
            }

            protected set
            {
                boko = value;
            }

        }

        /// <summary>
        /// Declared range is 1 to 200 with a default of 100, so the default sits at the midpoint of
        /// the allowed span.
        /// </summary>
        [DataName("InsetXFExtrusionFPercent")]
        [DataNameOver("InsetXFExtrusionFPercentOver")]
        [Default(100d), MinValue(1d), MaxValue(200d), Edition(LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> InsetXFExtrusionFPercent
        {
            get
            {
                return bokp;
            }

            protected set
            {
                bokp = value;
            }

        }

        /// <summary>
        /// The 0.10000000000000001d bound is the round-trip form of the double nearest 0.1. The
        /// setting is stored in the member AnisogridFlowMax, so any code that assigns that member
        /// changes this setting as well.
        /// </summary>
        [DataName("InsetXFSpeedCoeff")]
        [DataNameOver("InsetXFSpeedCoeffOver")]
        [Default(1d), MinValue(0.10000000000000001d), MaxValue(10d), Edition(LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> InsetXFSpeedCoeff
        {
            get
            {
                return AnisogridFlowMax;
            }

            protected set
            {
                AnisogridFlowMax = value;
            }

        }

        /// <summary>
        /// Allows 0.1 up to 100000 with a default of 45. The upper bound is far above the default,
        /// so this range rejects almost nothing above it.
        /// </summary>
        [DataName("MinimumPerimeterLength")]
        [DataNameOver("MinimumPerimeterLengthOver")]
        [Default(45d), MinValue(0.10000000000000001d), MaxValue(100000d), Edition(LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> MinimumPerimeterLength
        {
            get
            {
                return bokr;
            }

            protected set
            {
                bokr = value;
            }

        }

        /// <summary>
        /// Three edition flags are combined with a bitwise OR, so this setting is tagged for each
        /// of them rather than for one.
        /// </summary>
        [DataName("EnableAdjustSeamStartPositionFiber")]
        [DataNameOver("EnableAdjustSeamStartPositionFiberOver")]
        [Default(false), Edition(LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> EnableAdjustSeamStartPositionFiber
        {
            get
            {
                return boks;
            }

            protected set
            {
                boks = value;
            }

        }

        /// <summary>
        /// The enum bounds are written as enum members, RANDOM to SPECIFIED, so the allowed span
        /// follows the underlying values of those members. Reordering the enum changes which types
        /// fall inside the range.
        /// </summary>
        [DataName("SeamStartPositionTypeFiber")]
        [DataNameOver("SeamStartPositionTypeFiberOver")]
        [Default(SeamStartPositionType.RANDOM), MinValue(SeamStartPositionType.RANDOM), MaxValue(SeamStartPositionType.SPECIFIED), Edition(LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<SeamStartPositionType> SeamStartPositionTypeFiber
        {
            get
            {
                return bokt;
            }

            protected set
            {
                bokt = value;
            }

        }

        /// <summary>
        /// Range is -1 to 1 with a default of 0, so the default lies at the centre of the span and
        /// values on either side are accepted.
        /// </summary>
        [DataName("SeamStartPositionOffsetFiber")]
        [DataNameOver("SeamStartPositionOffsetFiberOver")]
        [Default(0d), MinValue(-1d), MaxValue(1d), Edition(LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> SeamStartPositionOffsetFiber
        {
            get
            {
                return boku;
            }

            protected set
            {
                boku = value;
            }

        }

        /// <summary>
        /// Stored in AnisogridCoolEnabled, which means this flag and that member are the same
        /// value.
        /// </summary>
        [DataName("EnableAdjustSeamDistributionPositionFiber")]
        [DataNameOver("EnableAdjustSeamDistributionPositionFiberOver")]
        [Default(false), Edition(LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> EnableAdjustSeamDistributionPositionFiber
        {
            get
            {
                return AnisogridCoolEnabled;
            }

            protected set
            {
                AnisogridCoolEnabled = value;
            }

        }

        /// <summary>
        /// Stored in AnisogridSeamDistribution. The same RANDOM-to-SPECIFIED enum bounds apply here
        /// as for the start-position type, but on the distribution enum.
        /// </summary>
        [DataName("SeamDistributionPositionTypeFiber")]
        [DataNameOver("SeamDistributionPositionTypeFiberOver")]
        [Default(SeamDistributionPositionType.RANDOM), MinValue(SeamDistributionPositionType.RANDOM), MaxValue(SeamDistributionPositionType.SPECIFIED), Edition(LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<SeamDistributionPositionType> SeamDistributionPositionTypeFiber
        {
            get
            {
                return AnisogridSeamDistribution;
            }

            protected set
            {
                AnisogridSeamDistribution = value;
            }

        }

        /// <summary>
        /// Stored in AnisogridTempMax, so a write to either name replaces the same wrapper. The
        /// declared range is -1 to 1, matching the start-position offset.
        /// </summary>
        [DataName("SeamDistributionPositionOffsetFiber")]
        [DataNameOver("SeamDistributionPositionOffsetFiberOver")]
        [Default(0d), MinValue(-1d), MaxValue(1d), Edition(LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> SeamDistributionPositionOffsetFiber
        {
            get
            {
                return AnisogridTempMax;
            }

            protected set
            {
                AnisogridTempMax = value;
            }

        }

        /// <summary>
        /// Boolean with no bounds; the default of false means the behaviour is off unless a profile
        /// sets it.
        /// </summary>
        [DataName("PutFiberSeamOnLongestEdgeEnd")]
        [DataNameOver("PutFiberSeamOnLongestEdgeEndOver")]
        [Default(false), Edition(LM.Enums.Edition.NEAT | LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> PutFiberSeamOnLongestEdgeEnd
        {
            get
            {
                return boky;
            }

            protected set
            {
                boky = value;
            }

        }
#endregion

        /// <summary>
        /// Stored in AnisogridPurgeEnabled. Tagged for two of the edition flags rather than the
        /// three the fiber seam settings use.
        /// </summary>
        [DataName("GenerateSkirt")]
        [DataNameOver("GenerateSkirtOver")]
        [Default(false), Edition(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> GenerateSkirt
        {
            get
            {
                return AnisogridPurgeEnabled;
            }

            protected set
            {
                AnisogridPurgeEnabled = value;
            }

        }

        /// <summary>
        /// Only the OPEN edition flag is set, while the neighbouring skirt settings also carry EXT.
        /// </summary>
        [DataName("SkirtExtrusionMultP")]
        [DataNameOver("SkirtExtrusionMultPOver")]
        [Default(1d), MinValue(0.10000000000000001d), MaxValue(10d), Edition(LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> SkirtExtrusionMultP
        {
            get
            {
                return bola;
            }

            protected set
            {
                bola = value;
            }

        }

        /// <summary>
        /// Allows 0 to 1000, so a zero distance is accepted; the default is 6.
        /// </summary>
        [DataName("SkirtDistance")]
        [DataNameOver("SkirtDistanceOver")]
        [Default(6d), MinValue(0d), MaxValue(1000d), Edition(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> SkirtDistance
        {
            get
            {
                return bolb;
            }

            protected set
            {
                bolb = value;
            }

        }

        /// <summary>
        /// Computed on each read and kept out of JSON by [JsonIgnore], so it is never saved with
        /// the profile and always reflects current state.
        /// </summary>
        [JsonIgnore]
        public int SkirtDistanceUM
        {
            get
            {
                // Multiplies the Total of the object that SkirtLengthMeter.edxb returns for this
                // profile by ConstantProvider.NumericConstants(9), then casts to int. The cast
                // drops the fractional part toward zero: a product of 6000.9 gives 6000, and -2.7
                // gives -2.
                return (int)(SkirtLengthMeter.edxb(this).Total * ConstantProvider.NumericConstants(9));
            }
        }

        /// <summary>
        /// Integer loop count from 0 to 1000 with a default of 2, so zero loops is an allowed
        /// value.
        /// </summary>
        [DataName("SkirtLoops")]
        [DataNameOver("SkirtLoopsOver")]
        [Default(2), MinValue(0), MaxValue(1000), Edition(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> SkirtLoops
        {
            get
            {
                return bolc;
            }

            protected set
            {
                bolc = value;
            }

        }

        /// <summary>
        /// Declared range of 0.1 to 100 with a default of 0.78, a much wider span than the
        /// 0.01-to-2 range of the neighbouring InfillFSolidEWMM.
        /// </summary>
        [DataName("InfillFSolidEW")]
        [DataNameOver("InfillFSolidEWOver")]
        [Default(0.78d), MinValue(0.10000000000000001d), MaxValue(100d), Edition(LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> InfillFSolidEW
        {
            get
            {
                return bold;
            }

            protected set
            {
                bold = value;
            }

        }

        /// <summary>
        /// Like InsetXFEWMM it carries no DataNameOver attribute and uses the same default of 0.68
        /// and range of 0.01 to 2.
        /// </summary>
        [DataName("InfillFSolidEWMM")]
        [Default(0.68d), MinValue(0.01d), MaxValue(2d), Edition(LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> InfillFSolidEWMM
        {
            get
            {
                return bole;
            }

            protected set
            {
                bole = value;
            }

        }

        /// <summary>
        /// Percentage setting bounded 1 to 200, so zero is outside the declared range.
        /// </summary>
        [DataName("InfillFSolidExtrusionFPercent")]
        [DataNameOver("InfillFSolidExtrusionFPercentOver")]
        [Default(100d), MinValue(1d), MaxValue(200d), Edition(LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> InfillFSolidExtrusionFPercent
        {
            get
            {
                return bolf;
            }

            protected set
            {
                bolf = value;
            }

        }

        /// <summary>
        /// Coefficient bounded 0.1 to 10 with a default of 1, the same bounds as the other speed
        /// and extrusion coefficients here.
        /// </summary>
        [DataName("InfillFSolidSpeedCoeff")]
        [DataNameOver("InfillFSolidSpeedCoeffOver")]
        [Default(1d), MinValue(0.10000000000000001d), MaxValue(10d), Edition(LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> InfillFSolidSpeedCoeff
        {
            get
            {
                return bolg;
            }

            protected set
            {
                bolg = value;
            }

        }

        /// <summary>
        /// Allows 0.1 to 100000 with a default of 10; the derived integer form below is computed
        /// separately on each read.
        /// </summary>
        [DataName("InfillFSolidMinSegmentLength")]
        [DataNameOver("InfillFSolidMinSegmentLengthOver")]
        [Default(10d), MinValue(0.10000000000000001d), MaxValue(100000d), Edition(LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> InfillFSolidMinSegmentLength
        {
            get
            {
                return bolh;
            }

            protected set
            {
                bolh = value;
            }

        }

        /// <summary>
        /// Never serialized; each read recomputes the value, so it reflects any change made since
        /// the last read.
        /// </summary>
        [JsonIgnore]
        public int InfillFSolidMinSegmentLengthUM
        {
            get
            {
                // Uses InfillSegmentMeter.edxd for this profile, scales its Total by the same
                // NumericConstants(9) factor as the skirt value and truncates toward zero with the
                // int cast.
                return (int)(InfillSegmentMeter.edxd(this).Total * ConstantProvider.NumericConstants(9));
            }
        }

        /// <summary>
        /// The only setting in this file whose range is symmetric about zero in whole units, -4 to
        /// 4, so negative values are expected input.
        /// </summary>
        [DataName("InfillFSolidExtendIntoPerimeters")]
        [DataNameOver("InfillFSolidExtendIntoPerimetersOver")]
        [Default(0d), MinValue(-4d), MaxValue(4d), Edition(LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> InfillFSolidExtendIntoPerimeters
        {
            get
            {
                return boli;
            }

            protected set
            {
                boli = value;
            }

        }

        /// <summary>
        /// Excluded from JSON and recomputed on every read like the other derived integer values.
        /// </summary>
        [JsonIgnore]
        public int InfillFSolidExtendIntoPerimetersUM
        {
            get
            {
                // Scales the Total from InfillExtendMeter.edxf by NumericConstants(9). Because the
                // stored setting may be negative, the int cast truncates toward zero on both
                // sides: -1.5 after scaling becomes -1, not -2.
                return (int)(InfillExtendMeter.edxf(this).Total * ConstantProvider.NumericConstants(9));
            }
        }

        /// <summary>
        /// Boolean with a default of false and no DataNameOver attribute, only the OPEN edition
        /// flag.
        /// </summary>
        [DataName("PrintInfillFirst"), Default(false), Edition(LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> PrintInfillFirst
        {
            get
            {
                return bolj;
            }

            protected set
            {
                bolj = value;
            }

        }

        /// <summary>
        /// Defaults to true, so the detection runs unless a profile turns it off.
        /// </summary>
        [DataName("DetectNarrowInternalSolidInfill"), Default(true), Edition(LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> DetectNarrowInternalSolidInfill
        {
            get
            {
                return bolk;
            }

            protected set
            {
                bolk = value;
            }

        }

        /// <summary>
        /// Also defaults to true with no range attributes, since a boolean has none to declare.
        /// </summary>
        [DataName("DetectFloatingVerticalShell"), Default(true), Edition(LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> DetectFloatingVerticalShell
        {
            get
            {
                return boll;
            }

            protected set
            {
                boll = value;
            }

        }

        /// <summary>
        /// A ValueSimple rather than ValueMaxMin, so no MinValue or MaxValue is declared and any
        /// double is accepted by the attributes here.
        /// </summary>
        [DataName("VerticalShellSpeed"), Default(80d), Edition(LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<double> VerticalShellSpeed
        {
            get
            {
                return bolm;
            }

            protected set
            {
                bolm = value;
            }

        }

        /// <summary>
        /// Paired with VerticalShellSpeed: its default of true goes with that setting's default of
        /// 80.
        /// </summary>
        [DataName("VerticalShellSpeedIsPercent"), Default(true), Edition(LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> VerticalShellSpeedIsPercent
        {
            get
            {
                return boln;
            }

            protected set
            {
                boln = value;
            }

        }

        /// <summary>
        /// Multiplier bounded 0.1 to 10 with a default of 1.
        /// </summary>
        [DataName("InfillPSolidExtrusionMultP")]
        [DataNameOver("InfillPSolidExtrusionMultPOver")]
        [Default(1d), MinValue(0.10000000000000001d), MaxValue(10d), Edition(LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> InfillPSolidExtrusionMultP
        {
            get
            {
                return bolo;
            }

            protected set
            {
                bolo = value;
            }

        }

        /// <summary>
        /// Coefficient with a default of 1.2, inside the 0.1-to-10 range shared by the other
        /// coefficients.
        /// </summary>
        [DataName("InfillPSolidEWCoeff")]
        [DataNameOver("InfillPSolidEWCoeffOver")]
        [Default(1.2d), MinValue(0.10000000000000001d), MaxValue(10d), Edition(LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> InfillPSolidEWCoeff
        {
            get
            {
                return bolp;
            }

            protected set
            {
                bolp = value;
            }

        }

        /// <summary>
        /// Stored in AnisogridLineMin. The default literal 0.40000000000000002d is the round-trip
        /// form of the double nearest 0.4.
        /// </summary>
        [DataName("InfillPSolidEWMM")]
        [Default(0.40000000000000002d), MinValue(0.01d), MaxValue(2d), Edition(LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> InfillPSolidEWMM
        {
            get
            {
                return AnisogridLineMin;
            }

            protected set
            {
                AnisogridLineMin = value;
            }

        }

        /// <summary>
        /// Integer layer count from 0 to 10000 with a default of 3, so zero top layers is within
        /// range.
        /// </summary>
        [DataName("InfillSTopLayerCount")]
        [DataNameOver("InfillSTopLayerCountOver")]
        [Default(3), MinValue(0), MaxValue(10000), Edition(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InfillSTopLayerCount
        {
            get
            {
                return bolr;
            }

            protected set
            {
                bolr = value;
            }

        }

        /// <summary>
        /// Mirrors the top layer count exactly: same default, same bounds, same edition flags.
        /// </summary>
        [DataName("InfillSBottomLayerCount")]
        [DataNameOver("InfillSBottomLayerCountOver")]
        [Default(3), MinValue(0), MaxValue(10000), Edition(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InfillSBottomLayerCount
        {
            get
            {
                return bols;
            }

            protected set
            {
                bols = value;
            }

        }

        /// <summary>
        /// Angle bounded 0 to 360 with a default of 45, so only non-negative angles are in range.
        /// </summary>
        [DataName("InfillPSolidFillAngle")]
        [DataNameOver("InfillPSolidFillAngleOver")]
        [Default(45d), MinValue(0d), MaxValue(360d), Edition(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> InfillPSolidFillAngle
        {
            get
            {
                return bolt;
            }

            protected set
            {
                bolt = value;
            }

        }

        /// <summary>
        /// Unlike the base angle, the step may be negative, from -360 to 360, with a default of 90.
        /// </summary>
        [DataName("InfillPSolidFillAngleStep")]
        [DataNameOver("InfillPSolidFillAngleStepOver")]
        [Default(90d), MinValue(-360d), MaxValue(360d), Edition(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> InfillPSolidFillAngleStep
        {
            get
            {
                return bolu;
            }

            protected set
            {
                bolu = value;
            }

        }

        /// <summary>
        /// Boolean defaulting to false and tagged EXT and OPEN like the solid fill angle settings.
        /// </summary>
        [DataName("InfillPSolidDoThinLayersOnTop")]
        [DataNameOver("InfillPSolidDoThinLayersOnTopOver")]
        [Default(false), Edition(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> InfillPSolidDoThinLayersOnTop
        {
            get
            {
                return bolv;
            }

            protected set
            {
                bolv = value;
            }

        }

        /// <summary>
        /// Integer speed bounded 1 to 1000 with a default of 50, so a zero speed falls outside the
        /// declared range.
        /// </summary>
        [DataName("InfillPSolidSpeed")]
        [DataNameOver("InfillPSolidSpeedOver")]
        [Default(50), MinValue(1), MaxValue(1000), Edition(LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InfillPSolidSpeed
        {
            get
            {
                return bolw;
            }

            protected set
            {
                bolw = value;
            }

        }

    }
}
