/*
 * Holds the slicer settings of a Speedy print profile as flat properties on one entity derived
 * from ProfileBaseEntity, so that it can be stored through a data-annotation mapping and
 * round-tripped through System.Text.Json. Most settings pair a non-nullable value with a nullable
 * twin ending in Over, so null stays distinct from zero, false or the enum member with value 0.
 * Property initializers supply the few non-zero defaults, and the constructor then sets PrintMode;
 * every other value starts at its type's default. A closing block of Legacy properties accepts
 * older JSON keys when reading and copies them into the current ExtendIntoPerimeterRatio fields,
 * and these keys are never written back out.
 */
using Aura2.Aura.Models.Enums;
using Aura2.SettingsDB.Enums;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Aura.Models.Entities.TypedProfiles
{
    /// <summary>
    /// Speedy 프로필: 슬라이서 설정 모델의 C# 표현.
    /// 각 설정값과 그에 대응하는 *Over(사용자 오버라이드, null = 미지정) 쌍으로 구성.
    /// </summary>
    public class SpeedyProfileEntity : ProfileBaseEntity
    {
        /// <summary>
        /// Initializers run before the constructor body. A fresh entity therefore has gap fill on,
        /// flow ratio 1.0, tolerance 0.05 and speed 30. A JSON document that omits these keys
        /// leaves these values in place rather than zero, because System.Text.Json only sets the
        /// properties it finds.
        /// </summary>
        public bool GapFillEnabled { get; set; } = true;
        public double GapFillFlowRatio { get; set; } = 1.0;
        public double GapFillWidthTransitionTolerance { get; set; } = 0.05;
        public double GapFillMinLength { get; set; } = 0.0;
        /// <summary>
        /// The speed is an int. A JSON number with a fraction, such as 30.5, makes System.Text.Json
        /// throw when it reads this property, rather than rounding.
        /// </summary>
        public int GapFillSpeed { get; set; } = 30;

        /// <summary>
        /// The wall-generation defaults take effect from construction. WallDistributionCount is the
        /// only int among them. Their Over twins are declared after the constructor, so renaming or
        /// retyping one of these means editing both places.
        /// </summary>
        public double WallTransitioningThresholdAngle { get; set; } = 10.0;
        public double WallTransitioningFilterMargin { get; set; } = 0.25;
        public double WallTransitionLength { get; set; } = 1.0;
        public int WallDistributionCount { get; set; } = 1;
        public double MinimumWallWidth { get; set; } = 0.85;
        public double MinimumFeatureSize { get; set; } = 0.25;
        public bool UseClassicWallGenerator { get; set; } = true;

        /// <summary>
        /// NotMapped leaves these three out of the database mapping. JsonIgnore is not applied, so
        /// they are still read and written as JSON. An instance built from stored rows alone gets
        /// 1, 2 and 20 from these initializers unless something else sets them. None of the three
        /// has an Over twin.
        /// </summary>
        [NotMapped] public int InfillPCellularMultiLineCount { get; set; } = 1;
        [NotMapped] public double InfillPCellularAnchorLengthMM { get; set; } = 2;
        [NotMapped] public double InfillPCellularAnchorMaximumLengthMM { get; set; } = 20;
        /// <summary>
        /// The defaults -45 and 45 differ by 90, so with no override the two lateral grid
        /// directions start perpendicular to each other. Nothing here enforces that relation once
        /// either value is changed.
        /// </summary>
        public double InfillPLateralGridAngle1Degree { get; set; } = -45;
        public double InfillPLateralGridAngle2Degree { get; set; } = 45;
        public double InfillPLateralTrianglesSideAngleDegree { get; set; } = 30;
        public double InfillPLateralHoneycombOverhangAngleDegree { get; set; } = 60;
        /// <summary>
        /// The literal equals 180/π · asin(1/√3). 1/√3 ≈ 0.57735, asin of that is ≈ 0.615480 rad,
        /// and multiplying by 57.29578 gives ≈ 35.26439°. The trailing note rounds the sine to
        /// 0.577.
        /// </summary>
        public double InfillPOctahedralCellsSideAngleDegree { get; set; } = 35.26438968;   // 180/pi * asin(0.577)
        /// <summary>
        /// The default 60 is on the percent scale that the name states, not a 0–1 fraction. The
        /// cuboidal height ratio below defaults to 1.
        /// </summary>
        public double InfillPOctahedralCellsMinLayerOverlapPercent { get; set; } = 60;
        public double InfillPCuboidalCellsHeightRatio { get; set; } = 1;
        /// <summary>
        /// This flag and the minimum speed are initialized here, but their Over twins sit next to
        /// MinLayerTimeForSlowing further down. MinLayerTimeForSlowing has no initializer and
        /// starts at 0.
        /// </summary>
        public bool EnableSlowDownAtShortPrintTimeLayer { get; set; } = true;
        public double MinPrintSpeedForSlowDownAtShortPrintTimeLayer { get; set; } = 10;
        /// <summary>
        /// SlowdownStartSpeed 1000, SlowdownEndHeight 400 and SlowdownEndSpeed 1000 are preset.
        /// EnableHeightSlowdown and SlowdownStartHeight are declared in the overhang block without
        /// initializers, so a new profile has height slowdown off and a start height of 0.
        /// </summary>
        public double SlowdownStartSpeed { get; set; } = 1000;
        public double SlowdownEndHeight { get; set; } = 400;
        public double SlowdownEndSpeed { get; set; } = 1000;

        /// <summary>
        /// The body runs after every property initializer above. Assigning PrintMode, a member of
        /// ProfileBaseEntity, here tags each new instance with the Speedy mode, including instances
        /// created through the parameterless constructor by a deserializer or by the data layer.
        /// </summary>
        public SpeedyProfileEntity()
        {
            PrintMode = "Speedy";
        }

        // Speedy especifico: Over
        public bool? GapFillEnabledOver { get; set; }
        /// <summary>
        /// No Over carries an initializer. A new entity therefore starts with every override null,
        /// even where the base value has a non-zero default such as GapFillSpeed 30 or
        /// MinimumWallWidth 0.85.
        /// </summary>
        public double? GapFillFlowRatioOver { get; set; }
        public double? GapFillWidthTransitionToleranceOver { get; set; }
        public double? GapFillMinLengthOver { get; set; }
        public int? GapFillSpeedOver { get; set; }

        public double? WallTransitioningThresholdAngleOver { get; set; }
        public double? WallTransitioningFilterMarginOver { get; set; }
        public double? WallTransitionLengthOver { get; set; }
        public int? WallDistributionCountOver { get; set; }
        public double? MinimumWallWidthOver { get; set; }
        public double? MinimumFeatureSizeOver { get; set; }
        public bool? UseClassicWallGeneratorOver { get; set; }

        // Brim
        public bool GenerateBrim { get; set; }
        /// <summary>
        /// No brim value has an initializer, so GenerateBrim starts false, BrimLoops starts at 0
        /// and the coefficients start at 0.0. BrimEWCoeff and BrimEWMM, in the width block below,
        /// are stored separately; nothing in this class derives one from the other.
        /// </summary>
        public bool? GenerateBrimOver { get; set; }
        public bool GenerateBrimInHoles { get; set; }
        public bool? GenerateBrimInHolesOver { get; set; }
        public double BrimEWCoeff { get; set; }
        public double? BrimEWCoeffOver { get; set; }
        public double BrimExtrusionMultP { get; set; }
        public double? BrimExtrusionMultPOver { get; set; }
        public int BrimLoops { get; set; }
        public int? BrimLoopsOver { get; set; }
        public double BrimDistanceToPart { get; set; }
        public double? BrimDistanceToPartOver { get; set; }

        // Base Infill Cellular
        public double InfillPCellularExtrusionMultP { get; set; }
        public double? InfillPCellularExtrusionMultPOver { get; set; }
        public double InfillPCellularEWCoeff { get; set; }
        public double? InfillPCellularEWCoeffOver { get; set; }
        /// <summary>
        /// Without an initializer, this holds default(InfillType), the enum member whose underlying
        /// value is 0. The Over twin starts null, which is a different state from holding that
        /// member.
        /// </summary>
        public InfillType InfillPCellularFillType { get; set; }
        public InfillType? InfillPCellularFillTypeOver { get; set; }
        /// <summary>
        /// Cellular fill density is an int, while SupportFillDensity further down is a double. JSON
        /// for this field must be a whole number, or reading it throws.
        /// </summary>
        public int InfillPCellularFillDensity { get; set; }
        public int? InfillPCellularFillDensityOver { get; set; }

        // Specialized Infill (각도/각도계산식) Over
        public double? InfillPLateralGridAngle1DegreeOver { get; set; }
        public double? InfillPLateralGridAngle2DegreeOver { get; set; }
        public double? InfillPLateralTrianglesSideAngleDegreeOver { get; set; }
        public double? InfillPLateralHoneycombOverhangAngleDegreeOver { get; set; }
        public double? InfillPOctahedralCellsSideAngleDegreeOver { get; set; }
        public double? InfillPOctahedralCellsMinLayerOverlapPercentOver { get; set; }
        public double? InfillPCuboidalCellsHeightRatioOver { get; set; }

        // Base Infill Fill Angle (각도/각도계산식)
        public double InfillPCellularFillAngle { get; set; }
        /// <summary>
        /// The fill angle and the angle step are stored as independent doubles. Nothing here limits
        /// them to a range or combines them; that is left to whatever reads the profile.
        /// </summary>
        public double? InfillPCellularFillAngleOver { get; set; }
        public double InfillPCellularFillAngleStep { get; set; }
        public double? InfillPCellularFillAngleStepOver { get; set; }

        // Base Infill Speed Over
        public int InfillPCellularSpeed { get; set; }
        public int? InfillPCellularSpeedOver { get; set; }

        // Inset0
        public int Inset0PrintOrder { get; set; }
        public double Inset0ExtrusionMultP { get; set; }
        public double? Inset0ExtrusionMultPOver { get; set; }
        public double Inset0EWCoeff { get; set; }
        public double? Inset0EWCoeffOver { get; set; }
        /// <summary>
        /// The count and the speed are ints, so fractional JSON values fail to deserialize.
        /// Inset0EWMM is kept in the per-feature width block, apart from the Inset0EWCoeff pair
        /// here.
        /// </summary>
        public int Inset0Count { get; set; }
        public int? Inset0CountOver { get; set; }
        public int Inset0Speed { get; set; }
        public int? Inset0SpeedOver { get; set; }

        // Wall
        public double OuterContourExpansion { get; set; }
        /// <summary>
        /// The outer-contour and hole expansions are separate doubles with no initializers, so both
        /// start at 0.0. Their sign is not checked.
        /// </summary>
        public double? OuterContourExpansionOver { get; set; }
        public double HolesExpansion { get; set; }
        public double? HolesExpansionOver { get; set; }

        // 내부가장외각 라인
        public double FLExtrusionMultP { get; set; }
        /// <summary>
        /// Property names serve as the JSON keys unless a naming policy is configured elsewhere,
        /// and as the default mapped column names. Renaming FlewCoeff, or any field here, changes
        /// the key under which stored data is found.
        /// </summary>
        public double? FLExtrusionMultPOver { get; set; }
        public double FlewCoeff { get; set; }
        public double? FlewCoeffOver { get; set; }
        public double FLThickness { get; set; }
        public double? FLThicknessOver { get; set; }
        public int FLSpeed { get; set; }
        public int? FLSpeedOver { get; set; }

        // support
        public bool GenerateSupportTopInterface { get; set; }
        /// <summary>
        /// The top and bottom interface flags and their layer counts are independent. A non-zero
        /// layer count is kept as it is even while the matching Generate flag is false.
        /// </summary>
        public bool? GenerateSupportTopInterfaceOver { get; set; }
        public bool GenerateSupportBottomInterface { get; set; }
        public bool? GenerateSupportBottomInterfaceOver { get; set; }
        public int SupportTopInterfaceLayerCount { get; set; }
        public int? SupportTopInterfaceLayerCountOver { get; set; }
        public int SupportBottomInterfaceLayerCount { get; set; }
        public int? SupportBottomInterfaceLayerCountOver { get; set; }
        public double SupportInterfaceExtrusionMultrP { get; set; }
        public double? SupportInterfaceExtrusionMultrPOver { get; set; }
        public int SupportInterfaceShellLoopsCount { get; set; }
        public int? SupportInterfaceShellLoopsCountOver { get; set; }
        public double SupportInterfaceEWCoeff { get; set; }
        public double? SupportInterfaceEWCoeffOver { get; set; }
        public int SupportInterfaceFillDensity { get; set; }
        public int? SupportInterfaceFillDensityOver { get; set; }
        public int SupportInterfaceSpeed { get; set; }
        public int? SupportInterfaceSpeedOver { get; set; }

        /// <summary>
        /// The property shares its name with its enum type, which C# resolves by context. Inside
        /// this class, a bare TreeInterfaceSupportInfillType can refer to either the type or this
        /// property.
        /// </summary>
        public TreeInterfaceSupportInfillType TreeInterfaceSupportInfillType { get; set; }
        public TreeInterfaceSupportInfillType? TreeInterfaceSupportInfillTypeOver { get; set; }
        /// <summary>
        /// None of the travel and retraction flags in this group has an initializer, so each one
        /// starts false with a null Over.
        /// </summary>
        public bool DoZHop { get; set; }
        public bool? DoZHopOver { get; set; }
        public bool DoAvoidCrossingPerimeters { get; set; }
        public bool? DoAvoidCrossingPerimetersOver { get; set; }
        /// <summary>
        /// The inner and outer avoid-crossing offset coefficients start at 0.0 and are not tied to
        /// DoAvoidCrossingPerimeters. They keep their values while that flag is off.
        /// </summary>
        public double AvoidCrossingInnerOffsetCoeff { get; set; }
        public double? AvoidCrossingInnerOffsetCoeffOver { get; set; }
        public double AvoidCrossingOuterOffsetCoeff { get; set; }
        public double? AvoidCrossingOuterOffsetCoeffOver { get; set; }
        public bool DoRetractOnlyWhenCrossingPerimeters { get; set; }
        public bool? DoRetractOnlyWhenCrossingPerimetersOver { get; set; }
        public bool DoRetractOnLayerChange { get; set; }
        public bool? DoRetractOnLayerChangeOver { get; set; }
        public bool DoCoastAtEnd { get; set; }
        public bool? DoCoastAtEndOver { get; set; }
        public bool DoWipeNozzle { get; set; }
        public bool? DoWipeNozzleOver { get; set; }

        // infill_extension
        public double InfillExtensionIntoPerimeters { get; set; }
        /// <summary>
        /// This is not one of the per-feature ExtendIntoPerimeterRatio fields. No legacy key in
        /// this class writes to it, so only its current name is read from JSON.
        /// </summary>
        public double? InfillExtensionIntoPerimetersOver { get; set; }

        // MinLayerTimeForSlowing
        public int MinLayerTimeForSlowing { get; set; }
        /// <summary>
        /// MinLayerTimeForSlowing is an int with no initializer. The two Overs after it belong to
        /// the short-layer slowdown values initialized near the top of the class.
        /// </summary>
        public int? MinLayerTimeForSlowingOver { get; set; }
        public bool? EnableSlowDownAtShortPrintTimeLayerOver { get; set; }
        public double? MinPrintSpeedForSlowDownAtShortPrintTimeLayerOver { get; set; }

        // Overhang + Gap Fill
        public double TrimGapRatio { get; set; }
        /// <summary>
        /// TrimGapRatio and the overhang-inset settings have no initializers.
        /// GenerateOverhangInsets therefore starts false, while its multiplier and speed start at
        /// 0.
        /// </summary>
        public double? TrimGapRatioOver { get; set; }
        public bool GenerateOverhangInsets { get; set; }
        public bool? GenerateOverhangInsetsOver { get; set; }
        public double OverhangInsetPFlowMultiplier { get; set; }
        public double? OverhangInsetPFlowMultiplierOver { get; set; }
        public int OverhangInsetPSpeed { get; set; }
        public int? OverhangInsetPSpeedOver { get; set; }

        public bool GenerateOverhangInfill { get; set; }
        public bool? GenerateOverhangInfillOver { get; set; }
        /// <summary>
        /// The temperature shift is a signed int, and nothing here bounds it, so negative shifts
        /// are representable. The extrusion multiplier and speed beside it also start at 0.
        /// </summary>
        public int OverhangInfillTemperatureShift { get; set; }
        public int? OverhangInfillTemperatureShiftOver { get; set; }
        public double OverhangInfillPExtrusionMult { get; set; }
        public double? OverhangInfillPExtrusionMultOver { get; set; }
        public int OverhangInfillPSpeed { get; set; }
        public int? OverhangInfillPSpeedOver { get; set; }
        public int OverhangInfillPFanSpeed { get; set; }
        public int? OverhangInfillPFanSpeedOver { get; set; }
        /// <summary>
        /// The fan speed and the flag that enables its override are stored independently. A
        /// non-zero OverhangInfillPFanSpeed is kept even while the flag is false.
        /// </summary>
        public bool OverhangInfillPOverrideFanSpeed { get; set; }
        public bool? OverhangInfillPOverrideFanSpeedOver { get; set; }

        // Inset X
        public double InsetXPExtrusionMultP { get; set; }
        /// <summary>
        /// The Inset X settings mirror the Inset0 block but have no print-order field. InsetXPEWMM
        /// is kept in the width block without an Over.
        /// </summary>
        public double? InsetXPExtrusionMultPOver { get; set; }
        public double InsetXPEWCoeff { get; set; }
        public double? InsetXPEWCoeffOver { get; set; }
        public int InsetXPCount { get; set; }
        public int? InsetXPCountOver { get; set; }
        public int InsetXPSpeed { get; set; }
        public int? InsetXPSpeedOver { get; set; }

        // Skirt
        public bool GenerateSkirt { get; set; }
        /// <summary>
        /// The skirt settings have no initializers, so GenerateSkirt starts false with 0 loops and
        /// 0.0 distance. The loop count is an int.
        /// </summary>
        public bool? GenerateSkirtOver { get; set; }
        public double SkirtExtrusionMultP { get; set; }
        public double? SkirtExtrusionMultPOver { get; set; }
        public double SkirtDistance { get; set; }
        public double? SkirtDistanceOver { get; set; }
        public int SkirtLoops { get; set; }
        public int? SkirtLoopsOver { get; set; }

        // Solid Infill
        public int InfillPSolidBottomTopLayerCount { get; set; }
        /// <summary>
        /// This layer count is separate from InfillSTopLayerCount and InfillSBottomLayerCount
        /// further down. The class keeps the three consistent in no way.
        /// </summary>
        public int? InfillPSolidBottomTopLayerCountOver { get; set; }
        public bool InfillPSolidDoThinLayersOnTop { get; set; }
        public bool? InfillPSolidDoThinLayersOnTopOver { get; set; }

        /// <summary>
        /// Each skin group stores a pattern, an extrusion multiplier, a width coefficient, a speed,
        /// an angle and an extend ratio, each with an Over. TopMostSkinEWMM lives in the width
        /// block without an Over, whereas BottomMostSkin, Bridge and Overhang declare an EWMM with
        /// an Over inline.
        /// </summary>
        public SolidInfillType TopMostSkinInfillPattern { get; set; }
        public SolidInfillType? TopMostSkinInfillPatternOver { get; set; }
        public double TopMostSkinExtrusionMultP { get; set; }
        public double? TopMostSkinExtrusionMultPOver { get; set; }
        public double TopMostSkinEWCoeff { get; set; }
        public double? TopMostSkinEWCoeffOver { get; set; }
        public int TopMostSkinSpeed { get; set; }
        public int? TopMostSkinSpeedOver { get; set; }
        public double TopMostSkinInfillAngle { get; set; }
        public double? TopMostSkinInfillAngleOver { get; set; }
        /// <summary>
        /// This ratio is also reachable through the old TopMostSkinInfillExtension key handled at
        /// the end of the class. A document carrying that key ends up here.
        /// </summary>
        public double TopMostSkinInfillExtendIntoPerimeterRatio { get; set; }
        public double? TopMostSkinInfillExtendIntoPerimeterRatioOver { get; set; }

        /// <summary>
        /// This group's angle step is declared in the width block with no Over.
        /// BottomIntermediateSkin, by contrast, declares its InfillAngleStep together with an Over.
        /// </summary>
        public SolidInfillType TopIntermediateSkinInfillPattern { get; set; }
        public SolidInfillType? TopIntermediateSkinInfillPatternOver { get; set; }
        public double TopIntermediateSkinExtrusionMultP { get; set; }
        public double? TopIntermediateSkinExtrusionMultPOver { get; set; }
        public double TopIntermediateSkinEWCoeff { get; set; }
        public double? TopIntermediateSkinEWCoeffOver { get; set; }
        public int TopIntermediateSkinSpeed { get; set; }
        public int? TopIntermediateSkinSpeedOver { get; set; }
        public double TopIntermediateSkinInfillAngle { get; set; }
        public double? TopIntermediateSkinInfillAngleOver { get; set; }
        public double TopIntermediateSkinInfillExtendIntoPerimeterRatio { get; set; }
        public double? TopIntermediateSkinInfillExtendIntoPerimeterRatioOver { get; set; }

        /// <summary>
        /// BottomSkin and BottomMostSkin are separate groups with separate fields. Changing one
        /// leaves the other as it was. BottomSkinInfillAngleStep also sits in the width block
        /// without an Over.
        /// </summary>
        public SolidInfillType BottomSkinInfillPattern { get; set; }
        public SolidInfillType? BottomSkinInfillPatternOver { get; set; }
        public double BottomSkinExtrusionMultP { get; set; }
        public double? BottomSkinExtrusionMultPOver { get; set; }
        public double BottomSkinEWCoeff { get; set; }
        public double? BottomSkinEWCoeffOver { get; set; }
        public int BottomSkinSpeed { get; set; }
        public int? BottomSkinSpeedOver { get; set; }
        public double BottomSkinInfillAngle { get; set; }
        public double? BottomSkinInfillAngleOver { get; set; }
        public double BottomSkinInfillExtendIntoPerimeterRatio { get; set; }
        public double? BottomSkinInfillExtendIntoPerimeterRatioOver { get; set; }

        // Micro Infill — 각도/측정값, 속도
        public MicroInfillType InfillPMicroFillPattern { get; set; }
        public MicroInfillType? InfillPMicroFillPatternOver { get; set; }
        public double InfillPMicroExtrusionMultP { get; set; }
        public double? InfillPMicroExtrusionMultPOver { get; set; }
        public int InfillPMicroSpeed { get; set; }
        public int? InfillPMicroSpeedOver { get; set; }
        public double InfillPMicroFillAngle { get; set; }
        public double? InfillPMicroFillAngleOver { get; set; }
        public double InfillPMicroFillAngleStep { get; set; }
        public double? InfillPMicroFillAngleStepOver { get; set; }
        /// <summary>
        /// The old key InfillPMicroInfillExtension, and its Over, are redirected into this pair
        /// during JSON reading by the wrappers at the end of the class.
        /// </summary>
        public double InfillPMicroInfillExtendIntoPerimeterRatio { get; set; }
        public double? InfillPMicroInfillExtendIntoPerimeterRatioOver { get; set; }

        // Support Normal
        public bool GenerateSupport { get; set; }
        /// <summary>
        /// Normal support has no initializers except ClassicSupportBaseFillAngle, so
        /// GenerateSupport starts false and the speed and shell loops start at 0.
        /// </summary>
        public bool? GenerateSupportOver { get; set; }
        public double SupportExtrusionMultP { get; set; }
        public double? SupportExtrusionMultPOver { get; set; }
        public double SupportEWCoeff { get; set; }
        public double? SupportEWCoeffOver { get; set; }
        public SupportInfillType SupportFillType { get; set; }
        public SupportInfillType? SupportFillTypeOver { get; set; }
        /// <summary>
        /// Support fill density is a double, unlike the int densities used for cellular infill,
        /// support interface and tree body. Fractional values are accepted here only.
        /// </summary>
        public double SupportFillDensity { get; set; }
        public double? SupportFillDensityOver { get; set; }
        /// <summary>
        /// The explicit 0 matches the default a double would have anyway, so removing the
        /// initializer would change nothing.
        /// </summary>
        public double ClassicSupportBaseFillAngle { get; set; } = 0;
        public double? ClassicSupportBaseFillAngleOver { get; set; }
        public int SupportShellLoopsCount { get; set; }
        public int? SupportShellLoopsCountOver { get; set; }
        public int SupportSpeed { get; set; }
        public int? SupportSpeedOver { get; set; }
        public bool SupportDoAirgaps { get; set; }
        public bool? SupportDoAirgapsOver { get; set; }
        /// <summary>
        /// The top air gap is an int, while the bottom air gap is a double. JSON such as 0.2
        /// deserializes into the bottom gap but fails for the top gap.
        /// </summary>
        public int SupportAirGapTop { get; set; }
        public int? SupportAirGapTopOver { get; set; }
        public double SupportAirGapBottom { get; set; }
        public double? SupportAirGapBottomOver { get; set; }

        /// <summary>
        /// The classic and tree support XY distances and expansions are separate pairs. Each
        /// support style reads its own values, and none is copied between them here.
        /// </summary>
        public double ClassicSupportXYDistance { get; set; }
        public double? ClassicSupportXYDistanceOver { get; set; }
        public double ClassicSupportExpansion { get; set; }
        public double? ClassicSupportExpansionOver { get; set; }
        public double TreeSupportExpansion { get; set; }
        public double? TreeSupportExpansionOver { get; set; }

        public double SelfSupportDistanceCoeff { get; set; }
        public double? SelfSupportDistanceCoeffOver { get; set; }

        // Support Inside
        public bool GenerateInternalSupport { get; set; }
        /// <summary>
        /// Internal support has only an enable flag and its Over in this class.
        /// </summary>
        public bool? GenerateInternalSupportOver { get; set; }

        /// <summary>
        /// The wipe-tower position, size and loop counts start at 0. Nothing here checks that the
        /// tower's footprint, position plus width or length, has any particular extent.
        /// </summary>
        public bool GenerateWipeTower { get; set; }
        public bool? GenerateWipeTowerOver { get; set; }
        public double WipeTowerPosX { get; set; }
        public double? WipeTowerPosXOver { get; set; }
        public double WipeTowerPosY { get; set; }
        public double? WipeTowerPosYOver { get; set; }
        public double WipeTowerWidth { get; set; }
        public double? WipeTowerWidthOver { get; set; }
        public double WipeTowerLength { get; set; }
        public double? WipeTowerLengthOver { get; set; }
        public int WipeTowerLoopsCount { get; set; }
        public int? WipeTowerLoopsCountOver { get; set; }
        public int WipeTowerBrimLoopsCount { get; set; }
        public int? WipeTowerBrimLoopsCountOver { get; set; }

        // Infill Extended
        public int InfillSTopLayerCount { get; set; }
        public int? InfillSTopLayerCountOver { get; set; }
        public int InfillSBottomLayerCount { get; set; }
        public int? InfillSBottomLayerCountOver { get; set; }

        // Tree Support Style (nullable)
        public int? CurrentTreeSupportStyle { get; set; }
        public int? CurrentTreeSupportStyleOver { get; set; }
        public int? CurrentSupportType { get; set; }
        public int? CurrentSupportTypeOver { get; set; }
        public int? CurrentNormalSupportStyle { get; set; }
        public int? CurrentNormalSupportStyleOver { get; set; }

        // Tree Support Numerics (nullable)
        public int? TreeSupportThresholdAngle { get; set; }
        public int? TreeSupportThresholdAngleOver { get; set; }

        public double? TreeSupportBranchDistance { get; set; }
        public double? TreeSupportBranchDistanceOver { get; set; }
        public double? TreeSupportBranchDiameter { get; set; }
        public double? TreeSupportBranchDiameterOver { get; set; }
        public double? TreeSupportBranchAngle { get; set; }
        public double? TreeSupportBranchAngleOver { get; set; }
        public double? TreeSupportBranchDiameterAngle { get; set; }
        public double? TreeSupportBranchDiameterAngleOver { get; set; }

        /// <summary>
        /// Unlike the nullable branch fields above, the tree XY distance and the auto-brim flags
        /// are non-nullable and start at 0.0 and false.
        /// </summary>
        public double TreeSupportXYDistance { get; set; }
        public double? TreeSupportXYDistanceOver { get; set; }
        public bool TreeSupportAutoBrim { get; set; }
        public bool? TreeSupportAutoBrimOver { get; set; }
        public bool ClassicSupportAutoBrim { get; set; }
        public bool? ClassicSupportAutoBrimOver { get; set; }

        /// <summary>
        /// The brim-width values are declared before their Overs instead of alternating, but each
        /// Over still pairs with the value of the same stem.
        /// </summary>
        public double TreeSupportBrimWidth { get; set; }
        public double ClassicSupportBrimWidth { get; set; }
        public double? TreeSupportBrimWidthOver { get; set; }
        public double? ClassicSupportBrimWidthOver { get; set; }

        /// <summary>
        /// The minimum and maximum tree-support layer heights start at 0.0. Nothing here checks
        /// that the minimum is no greater than the maximum.
        /// </summary>
        public double TreeSupportTopZDistance { get; set; }
        public double? TreeSupportTopZDistanceOver { get; set; }
        public double TreeSupportBottomZDistance { get; set; }
        public double? TreeSupportBottomZDistanceOver { get; set; }
        public bool TreeSupportUseIndependentLayerHeight { get; set; }
        public bool? TreeSupportUseIndependentLayerHeightOver { get; set; }
        public double TreeSupportMinLayerHeight { get; set; }
        public double? TreeSupportMinLayerHeightOver { get; set; }
        public double TreeSupportMaxLayerHeight { get; set; }
        public double? TreeSupportMaxLayerHeightOver { get; set; }

        // Tree Pattern
        public double TreeSupportInterfaceFillAngle { get; set; }
        public double? TreeSupportInterfaceFillAngleOver { get; set; }
        public double TreeSupportInterfaceFillAngleStep { get; set; }
        public double? TreeSupportInterfaceFillAngleStepOver { get; set; }
        /// <summary>
        /// These fill types are plain ints, not enums, so any integer is accepted and serialized as
        /// a number.
        /// </summary>
        public int TreeSupportBodyInfillType { get; set; }
        public int? TreeSupportBodyInfillTypeOver { get; set; }
        public int TreeSupportHybridNormalFillType { get; set; }
        public int? TreeSupportHybridNormalFillTypeOver { get; set; }
        public int TreeSupportBodyFillDensity { get; set; }
        public int? TreeSupportBodyFillDensityOver { get; set; }
        public double TreeSupportBodyFillAngle { get; set; }
        public double? TreeSupportBodyFillAngleOver { get; set; }
        public double TreeSupportBodyFillAngleStep { get; set; }
        public double? TreeSupportBodyFillAngleStepOver { get; set; }
        public int TreeSupportWallCount { get; set; }
        public int? TreeSupportWallCountOver { get; set; }

        /// <summary>
        /// TreeSupportMode is also a plain int. The two boolean flags after it start false.
        /// </summary>
        public int TreeSupportMode { get; set; }
        public int? TreeSupportModeOver { get; set; }
        public bool TreeSupportCriticalRegionsOnly { get; set; }
        public bool? TreeSupportCriticalRegionsOnlyOver { get; set; }
        public bool TreeSupportRemoveSmallOverhangs { get; set; }
        public bool? TreeSupportRemoveSmallOverhangsOver { get; set; }
        /// <summary>
        /// The organic-tree values are separate from the nullable TreeSupportBranch fields above.
        /// Setting one family does not change the other.
        /// </summary>
        public double OrganicTreeSupportBranchAngle { get; set; }
        public double? OrganicTreeSupportBranchAngleOver { get; set; }
        public double OrganicTreeSupportPreferredBranchAngle { get; set; }
        public double? OrganicTreeSupportPreferredBranchAngleOver { get; set; }
        public double OrganicTreeSupportBranchDistance { get; set; }
        public double? OrganicTreeSupportBranchDistanceOver { get; set; }
        public double OrganicTreeSupportBranchDiameter { get; set; }
        public double? OrganicTreeSupportBranchDiameterOver { get; set; }
        public double OrganicTreeSupportTipDiameter { get; set; }
        public double? OrganicTreeSupportTipDiameterOver { get; set; }
        public int OrganicTreeSupportTopDensity { get; set; }
        public int? OrganicTreeSupportTopDensityOver { get; set; }

        // WipeTower PrintSpeed
        public int? WipeTowerPrintSpeed { get; set; }
        public int? WipeTowerPrintSpeedOver { get; set; }

        // Wall miscellaneous — arc fitting + spiral vase
        public bool EnableArcFitting { get; set; } = false;
        public bool? EnableArcFittingOver { get; set; }
        public bool IsSpiralVase { get; set; } = false;
        public bool? IsSpiralVaseOver { get; set; }

        // PrimingLine
        public double PrimingLineLength { get; set; }
        public double? PrimingLineLengthOver { get; set; }
        public double PrimingLineCenterPosX { get; set; }
        public double? PrimingLineCenterPosXOver { get; set; }
        public double PrimingLineCenterPosY { get; set; }
        public double? PrimingLineCenterPosYOver { get; set; }
        public double PrimingLineWidth { get; set; }
        public double? PrimingLineWidthOver { get; set; }
        public double PrimingLineHeight { get; set; }
        public double? PrimingLineHeightOver { get; set; }

        // infill_extension 계열 (Plastic)
        public double InfillExtendIntoPerimeterRatioPlasticSolid { get; set; }
        public double? InfillExtendIntoPerimeterRatioPlasticSolidOver { get; set; }
        public double InfillExtendIntoPerimeterRatioPlasticCellular { get; set; }
        public double? InfillExtendIntoPerimeterRatioPlasticCellularOver { get; set; }

        // seam 시작/분포 위치 (Plastic)
        public bool? EnableAdjustSeamStartPositionPlastic { get; set; }
        public int? SeamStartPositionTypePlastic { get; set; }
        public double? SeamStartPositionOffsetPlastic { get; set; }
        public bool? EnableAdjustSeamDistributionPositionPlastic { get; set; }
        public int? SeamDistributionPositionTypePlastic { get; set; }
        public double? SeamDistributionPositionOffsetPlastic { get; set; }

        // Per-feature extrusion width (mm)
        public double BrimEWMM { get; set; }
        public double InfillPCellularEWMM { get; set; }
        public double Inset0EWMM { get; set; }
        public double SupportInterfaceEWMM { get; set; }
        public double InsetXPEWMM { get; set; }
        public double SupportEWMM { get; set; }
        public double InfillPSolidEWMM { get; set; }
        public double TopMostSkinEWMM { get; set; }
        public double TopIntermediateSkinEWMM { get; set; }
        public double BottomSkinEWMM { get; set; }
        public double InfillPMicroEWMM { get; set; }
        /// <summary>
        /// These two angle steps have no Overs, unlike BottomIntermediateSkinInfillAngleStep and
        /// ReplaceFiberPlasticSolidInfillAngleStep.
        /// </summary>
        public double TopIntermediateSkinInfillAngleStep { get; set; }
        public double BottomSkinInfillAngleStep { get; set; }

        // BottomMostSkin
        public SolidInfillType BottomMostSkinInfillPattern { get; set; }
        public SolidInfillType? BottomMostSkinInfillPatternOver { get; set; }

        public double BottomMostSkinExtrusionMultP { get; set; }
        public double? BottomMostSkinExtrusionMultPOver { get; set; }
        public double BottomMostSkinEWCoeff { get; set; }
        public double? BottomMostSkinEWCoeffOver { get; set; }
        public double BottomMostSkinEWMM { get; set; }
        public double? BottomMostSkinEWMMOver { get; set; }
        public int BottomMostSkinSpeed { get; set; }
        public int? BottomMostSkinSpeedOver { get; set; }
        public double BottomMostSkinInfillAngle { get; set; }
        public double? BottomMostSkinInfillAngleOver { get; set; }
        public double BottomMostSkinInfillExtendIntoPerimeterRatio { get; set; }
        public double? BottomMostSkinInfillExtendIntoPerimeterRatioOver { get; set; }

        // BottomIntermediateSkin
        public SolidInfillType BottomIntermediateSkinInfillPattern { get; set; }
        public SolidInfillType? BottomIntermediateSkinInfillPatternOver { get; set; }
        public double BottomIntermediateSkinExtrusionMultP { get; set; }
        public double? BottomIntermediateSkinExtrusionMultPOver { get; set; }
        public double BottomIntermediateSkinEWCoeff { get; set; }
        public double? BottomIntermediateSkinEWCoeffOver { get; set; }
        public double BottomIntermediateSkinEWMM { get; set; }
        public double? BottomIntermediateSkinEWMMOver { get; set; }
        public int BottomIntermediateSkinSpeed { get; set; }
        public int? BottomIntermediateSkinSpeedOver { get; set; }
        public double BottomIntermediateSkinInfillAngle { get; set; }
        public double? BottomIntermediateSkinInfillAngleOver { get; set; }
        public double BottomIntermediateSkinInfillAngleStep { get; set; }
        public double? BottomIntermediateSkinInfillAngleStepOver { get; set; }
        public double BottomIntermediateSkinInfillExtendIntoPerimeterRatio { get; set; }
        public double? BottomIntermediateSkinInfillExtendIntoPerimeterRatioOver { get; set; }

        // Bridge
        public SolidInfillType BridgeInfillPattern { get; set; }
        public SolidInfillType? BridgeInfillPatternOver { get; set; }

        public double BridgeExtrusionMultP { get; set; }
        public double? BridgeExtrusionMultPOver { get; set; }
        public double BridgeEWCoeff { get; set; }
        public double? BridgeEWCoeffOver { get; set; }
        public double BridgeEWMM { get; set; }
        public double? BridgeEWMMOver { get; set; }
        public int BridgeSpeed { get; set; }
        public int? BridgeSpeedOver { get; set; }
        public double BridgeInfillAngle { get; set; }
        public double? BridgeInfillAngleOver { get; set; }
        public double BridgeInfillExtendIntoPerimeterRatio { get; set; }
        public double? BridgeInfillExtendIntoPerimeterRatioOver { get; set; }

        // Overhang
        public SolidInfillType OverhangInfillPattern { get; set; }
        public SolidInfillType? OverhangInfillPatternOver { get; set; }

        public double OverhangExtrusionMultP { get; set; }
        public double? OverhangExtrusionMultPOver { get; set; }
        public double OverhangEWCoeff { get; set; }
        public double? OverhangEWCoeffOver { get; set; }
        public double OverhangEWMM { get; set; }
        public double? OverhangEWMMOver { get; set; }
        public int OverhangSpeed { get; set; }
        public int? OverhangSpeedOver { get; set; }
        /// <summary>
        /// The five percentage speeds are independent ints that start at 0. Nothing orders or
        /// interpolates them here.
        /// </summary>
        public int Percent10OverhangSpeed { get; set; }
        public int? Percent10OverhangSpeedOver { get; set; }
        public int Percent25OverhangSpeed { get; set; }
        public int? Percent25OverhangSpeedOver { get; set; }
        public int Percent50OverhangSpeed { get; set; }
        public int? Percent50OverhangSpeedOver { get; set; }
        public int Percent75OverhangSpeed { get; set; }
        public int? Percent75OverhangSpeedOver { get; set; }
        public int Percent100OverhangSpeed { get; set; }
        public int? Percent100OverhangSpeedOver { get; set; }
        /// <summary>
        /// The slowdown and smoothing flags start false. Each one has its own Over.
        /// </summary>
        public bool EnableSlowDownAtOverhang { get; set; }
        public bool? EnableSlowDownAtOverhangOver { get; set; }
        public bool EnableSlowDownAtPredictedWallCurl { get; set; }
        public bool? EnableSlowDownAtPredictedWallCurlOver { get; set; }
        public bool EnableWallSpeedSmoothing { get; set; }
        public bool? EnableWallSpeedSmoothingOver { get; set; }
        /// <summary>
        /// The smoothing coefficient has no initializer, so it starts at 0.0.
        /// </summary>
        public double WallSpeedSmoothingCoefficient { get; set; }
        public double? WallSpeedSmoothingCoefficientOver { get; set; }
        /// <summary>
        /// Height slowdown starts disabled, and its start height starts at 0.0, while the end
        /// height and both speeds get non-zero initializers at the top of the class.
        /// </summary>
        public bool EnableHeightSlowdown { get; set; }
        public bool? EnableHeightSlowdownOver { get; set; }
        public double SlowdownStartHeight { get; set; }
        public double? SlowdownStartHeightOver { get; set; }
        /// <summary>
        /// These three Overs belong to the slowdown values initialized near the top, not to fields
        /// in this block.
        /// </summary>
        public double? SlowdownStartSpeedOver { get; set; }
        public double? SlowdownEndHeightOver { get; set; }
        public double? SlowdownEndSpeedOver { get; set; }
        /// <summary>
        /// The Overhang angle and extend ratio also have a legacy key, OverhangInfillExtension,
        /// handled at the end of the class.
        /// </summary>
        public double OverhangInfillAngle { get; set; }
        public double? OverhangInfillAngleOver { get; set; }
        public double OverhangInfillExtendIntoPerimeterRatio { get; set; }
        public double? OverhangInfillExtendIntoPerimeterRatioOver { get; set; }

        // ReplaceFiberPlasticSolid
        public SolidInfillType ReplaceFiberPlasticSolidInfillPattern { get; set; }
        public SolidInfillType? ReplaceFiberPlasticSolidInfillPatternOver { get; set; }

        public double ReplaceFiberPlasticSolidExtrusionMultP { get; set; }
        public double? ReplaceFiberPlasticSolidExtrusionMultPOver { get; set; }
        public double ReplaceFiberPlasticSolidEWMM { get; set; }
        public double? ReplaceFiberPlasticSolidEWMMOver { get; set; }
        public int ReplaceFiberPlasticSolidSpeed { get; set; }
        public int? ReplaceFiberPlasticSolidSpeedOver { get; set; }
        public double ReplaceFiberPlasticSolidInfillAngle { get; set; }
        public double? ReplaceFiberPlasticSolidInfillAngleOver { get; set; }
        public double ReplaceFiberPlasticSolidInfillAngleStep { get; set; }
        public double? ReplaceFiberPlasticSolidInfillAngleStepOver { get; set; }
        public double ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatio { get; set; }
        public double? ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatioOver { get; set; }

        /// <summary>
        /// TopUseMicroInfill has no Over and starts false.
        /// </summary>
        public bool TopUseMicroInfill { get; set; }

        /// <summary>
        /// PlasticFLEWMM is separate from the FL* fields and has no Over.
        /// </summary>
        public double PlasticFLEWMM { get; set; }

        // 구 JSON 키 호환용 래퍼: 읽을 때만 현재 필드로 옮기고, 쓸 때는 생략.
        [NotMapped]
        [JsonPropertyName("InfillPMicroInfillExtension"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public double? LegacyInfillPMicroInfillExtension
        {
            // Returning null, combined with JsonIgnore WhenWritingNull, means this key is never
            // emitted. NotMapped keeps it out of the database mapping.
            get => null;
            // A JSON null does nothing because HasValue is false; a number overwrites the field.
            // If a document carries both the old key and the current name, System.Text.Json
            // applies them in the order they appear, so the later one wins. For example,
            // InfillPMicroInfillExtension 0.3 gives InfillPMicroInfillExtendIntoPerimeterRatio
            // 0.3.
            set { if (value.HasValue) InfillPMicroInfillExtendIntoPerimeterRatio = value.Value; }
        }

        /// <summary>
        /// The Over variants write into the nullable Over twin. A legacy value therefore becomes a
        /// non-null override, and a JSON null cannot clear an override that already exists.
        /// </summary>
        [NotMapped]
        [JsonPropertyName("InfillPMicroInfillExtensionOver"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public double? LegacyInfillPMicroInfillExtensionOver
        {
            get => null;
            set { if (value.HasValue) InfillPMicroInfillExtendIntoPerimeterRatioOver = value.Value; }
        }

        /// <summary>
        /// The BottomSkin pair follows the same mapping: the old key drops the IntoPerimeterRatio
        /// wording, and the value lands in BottomSkinInfillExtendIntoPerimeterRatio.
        /// </summary>
        [NotMapped]
        [JsonPropertyName("BottomSkinInfillExtension"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public double? LegacyBottomSkinInfillExtension
        {
            get => null;
            set { if (value.HasValue) BottomSkinInfillExtendIntoPerimeterRatio = value.Value; }
        }

        [NotMapped]
        [JsonPropertyName("BottomSkinInfillExtensionOver"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public double? LegacyBottomSkinInfillExtensionOver
        {
            get => null;
            set { if (value.HasValue) BottomSkinInfillExtendIntoPerimeterRatioOver = value.Value; }
        }

        /// <summary>
        /// Each old key keeps its feature prefix and replaces InfillExtension with
        /// InfillExtendIntoPerimeterRatio.
        /// </summary>
        [NotMapped]
        [JsonPropertyName("TopMostSkinInfillExtension"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public double? LegacyTopMostSkinInfillExtension
        {
            get => null;
            set { if (value.HasValue) TopMostSkinInfillExtendIntoPerimeterRatio = value.Value; }
        }

        [NotMapped]
        [JsonPropertyName("TopMostSkinInfillExtensionOver"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public double? LegacyTopMostSkinInfillExtensionOver
        {
            get => null;
            set { if (value.HasValue) TopMostSkinInfillExtendIntoPerimeterRatioOver = value.Value; }
        }

        [NotMapped]
        [JsonPropertyName("TopIntermediateSkinInfillExtension"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public double? LegacyTopIntermediateSkinInfillExtension
        {
            get => null;
            set { if (value.HasValue) TopIntermediateSkinInfillExtendIntoPerimeterRatio = value.Value; }
        }

        [NotMapped]
        [JsonPropertyName("TopIntermediateSkinInfillExtensionOver"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public double? LegacyTopIntermediateSkinInfillExtensionOver
        {
            get => null;
            set { if (value.HasValue) TopIntermediateSkinInfillExtendIntoPerimeterRatioOver = value.Value; }
        }

        /// <summary>
        /// The BottomMostSkin and BottomIntermediateSkin keys map into groups that declare their
        /// EWMM with an Over inline. Only their extend ratios are touched here.
        /// </summary>
        [NotMapped]
        [JsonPropertyName("BottomMostSkinInfillExtension"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public double? LegacyBottomMostSkinInfillExtension
        {
            get => null;
            set { if (value.HasValue) BottomMostSkinInfillExtendIntoPerimeterRatio = value.Value; }
        }

        [NotMapped]
        [JsonPropertyName("BottomMostSkinInfillExtensionOver"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public double? LegacyBottomMostSkinInfillExtensionOver
        {
            get => null;
            set { if (value.HasValue) BottomMostSkinInfillExtendIntoPerimeterRatioOver = value.Value; }
        }

        [NotMapped]
        [JsonPropertyName("BottomIntermediateSkinInfillExtension"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public double? LegacyBottomIntermediateSkinInfillExtension
        {
            get => null;
            set { if (value.HasValue) BottomIntermediateSkinInfillExtendIntoPerimeterRatio = value.Value; }
        }

        [NotMapped]
        [JsonPropertyName("BottomIntermediateSkinInfillExtensionOver"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public double? LegacyBottomIntermediateSkinInfillExtensionOver
        {
            get => null;
            set { if (value.HasValue) BottomIntermediateSkinInfillExtendIntoPerimeterRatioOver = value.Value; }
        }

        /// <summary>
        /// The Bridge pair writes into BridgeInfillExtendIntoPerimeterRatio and its Over.
        /// </summary>
        [NotMapped]
        [JsonPropertyName("BridgeInfillExtension"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public double? LegacyBridgeInfillExtension
        {
            get => null;
            set { if (value.HasValue) BridgeInfillExtendIntoPerimeterRatio = value.Value; }
        }

        [NotMapped]
        [JsonPropertyName("BridgeInfillExtensionOver"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public double? LegacyBridgeInfillExtensionOver
        {
            get => null;
            set { if (value.HasValue) BridgeInfillExtendIntoPerimeterRatioOver = value.Value; }
        }

        /// <summary>
        /// The Overhang pair targets OverhangInfillExtendIntoPerimeterRatio, not the
        /// OverhangInfillP* fields.
        /// </summary>
        [NotMapped]
        [JsonPropertyName("OverhangInfillExtension"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public double? LegacyOverhangInfillExtension
        {
            get => null;
            set { if (value.HasValue) OverhangInfillExtendIntoPerimeterRatio = value.Value; }
        }

        [NotMapped]
        [JsonPropertyName("OverhangInfillExtensionOver"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public double? LegacyOverhangInfillExtensionOver
        {
            get => null;
            set { if (value.HasValue) OverhangInfillExtendIntoPerimeterRatioOver = value.Value; }
        }

        /// <summary>
        /// This is the last wrapper pair. InfillExtensionIntoPerimeters and the plastic-wide ratios
        /// have no wrapper.
        /// </summary>
        [NotMapped]
        [JsonPropertyName("ReplaceFiberPlasticSolidInfillExtension"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public double? LegacyReplaceFiberPlasticSolidInfillExtension
        {
            get => null;
            set { if (value.HasValue) ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatio = value.Value; }
        }

        [NotMapped]
        [JsonPropertyName("ReplaceFiberPlasticSolidInfillExtensionOver"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public double? LegacyReplaceFiberPlasticSolidInfillExtensionOver
        {
            get => null;
            // Assigning value.Value stores a non-null double in the Over twin.
            set { if (value.HasValue) ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatioOver = value.Value; }
        }
    }
}
