/*
 * Holds one part of a settings profile as plain data: perimeter and inset counts, skirt, solid
 * infill, top-most, top-intermediate and bottom skins, micro infill, and support options. Nearly
 * every setting is a pair: a non-nullable value and a nullable companion of the same type whose
 * name ends in Over. A null companion can therefore be told apart from any real value. Since this
 * is a record with init-only properties, an instance cannot change after its initializer runs, so
 * a changed profile is a new copy made with a with-expression. Two instances are equal when all
 * their property values match.
 */
using Aura.Models.DTO.Settings.TypedProfiles;
using System.ComponentModel.DataAnnotations;
using Aura2.Aura.Models.Enums;
using Aura2.SettingsDB.Enums;

namespace Aura.Models.DTO.Settings.TypedProfiles
{
    public partial record ReinForcedProfileDTO : ProfileBaseDTO
    {
        /// <summary>
        /// A null here is distinct from every AnisogridRibPlacement value, including the enum's
        /// zero value.
        /// </summary>
        public AnisogridRibPlacement? InfillFAnisogridRibPlacementOver { get; init; }

        /// <summary>
        /// Each bool pair has three usable states through its companion (null, true, false), while
        /// the plain bool is false whenever an initializer leaves it out.
        /// </summary>
        public bool GenerateFiberPerimeters { get; init; }
        public bool? GenerateFiberPerimetersOver { get; init; }

        /// <summary>
        /// This type puts no limits on its counts: any int, zero or negative included, is stored as
        /// given, and an omitted count is 0.
        /// </summary>
        public int InsetFOuterCount { get; init; }
        public int? InsetFOuterCountOver { get; init; }

        public int InsetFInnerCount { get; init; }
        public int? InsetFInnerCountOver { get; init; }

        public int InsetXPOuterWithFiberCount { get; init; }
        public int? InsetXPOuterWithFiberCountOver { get; init; }

        public int InsetXPInnerWithFiberCount { get; init; }
        public int? InsetXPInnerWithFiberCountOver { get; init; }

        /// <summary>
        /// Widths, percentages and coefficients are doubles, and an omitted one is 0.0. An unset
        /// plain value looks the same as an explicit zero unless the companion is checked.
        /// </summary>
        public double InsetXFEW { get; init; }
        public double? InsetXFEWOver { get; init; }

        public double InsetXFExtrusionFPercent { get; init; }
        public double? InsetXFExtrusionFPercentOver { get; init; }

        public double InsetXFSpeedCoeff { get; init; }
        public double? InsetXFSpeedCoeffOver { get; init; }

        public double MinimumPerimeterLength { get; init; }
        public double? MinimumPerimeterLengthOver { get; init; }

        /// <summary>
        /// GenerateSkirt and the skirt values below it are independent properties, so nothing here
        /// ties loop count or distance to whether a skirt is enabled.
        /// </summary>
        public bool GenerateSkirt { get; init; }
        public bool? GenerateSkirtOver { get; init; }

        public double SkirtExtrusionMultP { get; init; }
        public double? SkirtExtrusionMultPOver { get; init; }

        public double SkirtDistance { get; init; }
        public double? SkirtDistanceOver { get; init; }

        public int SkirtLoops { get; init; }
        public int? SkirtLoopsOver { get; init; }

        public double InfillFSolidEW { get; init; }
        public double? InfillFSolidEWOver { get; init; }

        public double InfillFSolidExtrusionFPercent { get; init; }
        public double? InfillFSolidExtrusionFPercentOver { get; init; }

        public double InfillFSolidSpeedCoeff { get; init; }
        public double? InfillFSolidSpeedCoeffOver { get; init; }

        public double InfillFSolidMinSegmentLength { get; init; }
        public double? InfillFSolidMinSegmentLengthOver { get; init; }

        public double InfillFSolidExtendIntoPerimeters { get; init; }
        public double? InfillFSolidExtendIntoPerimetersOver { get; init; }

        /// <summary>
        /// The layer count is an int and the thin-layers flag a bool, so these two solid-infill
        /// settings differ in type from the double-valued ones just above.
        /// </summary>
        public int InfillPSolidBottomTopLayerCount { get; init; }
        public int? InfillPSolidBottomTopLayerCountOver { get; init; }

        public bool InfillPSolidDoThinLayersOnTop { get; init; }
        public bool? InfillPSolidDoThinLayersOnTopOver { get; init; }

        /// <summary>
        /// A non-nullable enum setting that an initializer omits takes the enum's zero value, which
        /// need not be a named member. Its nullable companion stays null instead.
        /// </summary>
        public SolidInfillType TopMostSkinInfillPattern { get; init; }
        public SolidInfillType? TopMostSkinInfillPatternOver { get; init; }

        public double TopMostSkinExtrusionMultP { get; init; }
        public double? TopMostSkinExtrusionMultPOver { get; init; }

        public double TopMostSkinEWCoeff { get; init; }
        public double? TopMostSkinEWCoeffOver { get; init; }

        /// <summary>
        /// Skin, micro-infill and support speeds are ints, unlike the double coefficients around
        /// them, so a fractional speed cannot be stored.
        /// </summary>
        public int TopMostSkinSpeed { get; init; }
        public int? TopMostSkinSpeedOver { get; init; }

        public double TopMostSkinInfillAngle { get; init; }
        public double? TopMostSkinInfillAngleOver { get; init; }

        public double TopMostSkinInfillExtendIntoPerimeterRatio { get; init; }
        public double? TopMostSkinInfillExtendIntoPerimeterRatioOver { get; init; }

        /// <summary>
        /// The top-intermediate block repeats the top-most block's six settings with the same types
        /// and order, and the bottom block below does the same. A change to one block's shape
        /// usually means matching edits in the other two.
        /// </summary>
        public SolidInfillType TopIntermediateSkinInfillPattern { get; init; }
        public SolidInfillType? TopIntermediateSkinInfillPatternOver { get; init; }

        public double TopIntermediateSkinExtrusionMultP { get; init; }
        public double? TopIntermediateSkinExtrusionMultPOver { get; init; }

        public double TopIntermediateSkinEWCoeff { get; init; }
        public double? TopIntermediateSkinEWCoeffOver { get; init; }

        public int TopIntermediateSkinSpeed { get; init; }
        public int? TopIntermediateSkinSpeedOver { get; init; }

        public double TopIntermediateSkinInfillAngle { get; init; }
        public double? TopIntermediateSkinInfillAngleOver { get; init; }

        public double TopIntermediateSkinInfillExtendIntoPerimeterRatio { get; init; }
        public double? TopIntermediateSkinInfillExtendIntoPerimeterRatioOver { get; init; }

        public SolidInfillType BottomSkinInfillPattern { get; init; }
        public SolidInfillType? BottomSkinInfillPatternOver { get; init; }

        public double BottomSkinExtrusionMultP { get; init; }
        public double? BottomSkinExtrusionMultPOver { get; init; }

        public double BottomSkinEWCoeff { get; init; }
        public double? BottomSkinEWCoeffOver { get; init; }

        public int BottomSkinSpeed { get; init; }
        public int? BottomSkinSpeedOver { get; init; }

        public double BottomSkinInfillAngle { get; init; }
        public double? BottomSkinInfillAngleOver { get; init; }

        public double BottomSkinInfillExtendIntoPerimeterRatio { get; init; }
        public double? BottomSkinInfillExtendIntoPerimeterRatioOver { get; init; }

        /// <summary>
        /// Micro infill uses MicroInfillType rather than SolidInfillType, so a skin pattern value
        /// cannot be assigned here without a conversion.
        /// </summary>
        public MicroInfillType InfillPMicroFillPattern { get; init; }
        public MicroInfillType? InfillPMicroFillPatternOver { get; init; }

        public double InfillPMicroExtrusionMultP { get; init; }
        public double? InfillPMicroExtrusionMultPOver { get; init; }

        public int InfillPMicroSpeed { get; init; }
        public int? InfillPMicroSpeedOver { get; init; }

        public double InfillPMicroFillAngle { get; init; }
        public double? InfillPMicroFillAngleOver { get; init; }

        public double InfillPMicroFillAngleStep { get; init; }
        public double? InfillPMicroFillAngleStepOver { get; init; }

        public double InfillPMicroInfillExtendIntoPerimeterRatio { get; init; }
        public double? InfillPMicroInfillExtendIntoPerimeterRatioOver { get; init; }

        public bool GenerateSupport { get; init; }
        public bool? GenerateSupportOver { get; init; }

        public double SupportExtrusionMultP { get; init; }
        public double? SupportExtrusionMultPOver { get; init; }

        public double SupportEWCoeff { get; init; }
        public double? SupportEWCoeffOver { get; init; }

        /// <summary>
        /// SupportFillType is an enum of its own, and its companion follows the same
        /// null-versus-zero-value rule as the other enum pairs.
        /// </summary>
        public SupportInfillType SupportFillType { get; init; }
        public SupportInfillType? SupportFillTypeOver { get; init; }

        public double SupportFillDensity { get; init; }
        public double? SupportFillDensityOver { get; init; }

        public double ClassicSupportBaseFillAngle { get; init; }
        public double? ClassicSupportBaseFillAngleOver { get; init; }

        public int SupportShellLoopsCount { get; init; }
        public int? SupportShellLoopsCountOver { get; init; }

        public int SupportSpeed { get; init; }
        public int? SupportSpeedOver { get; init; }

        public bool SupportDoAirgaps { get; init; }
        public bool? SupportDoAirgapsOver { get; init; }

        /// <summary>
        /// SupportAirGapTop is an int while SupportAirGapBottom is a double, so copying one gap
        /// into the other needs a conversion, and a fractional bottom gap is truncated if cast to
        /// int.
        /// </summary>
        public int SupportAirGapTop { get; init; }
        public int? SupportAirGapTopOver { get; init; }

        public double SupportAirGapBottom { get; init; }
        public double? SupportAirGapBottomOver { get; init; }

        public double ClassicSupportXYDistance { get; init; }
        public double? ClassicSupportXYDistanceOver { get; init; }

        public double ClassicSupportExpansion { get; init; }
        public double? ClassicSupportExpansionOver { get; init; }

        public double TreeSupportExpansion { get; init; }
        public double? TreeSupportExpansionOver { get; init; }

        public double SelfSupportDistanceCoeff { get; init; }
        public double? SelfSupportDistanceCoeffOver { get; init; }

        /// <summary>
        /// Like the other flags, GenerateInternalSupport is false unless set, and only its
        /// companion can hold null.
        /// </summary>
        public bool GenerateInternalSupport { get; init; }
        public bool? GenerateInternalSupportOver { get; init; }
    }
}
