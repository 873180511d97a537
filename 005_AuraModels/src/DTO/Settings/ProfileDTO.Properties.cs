/*
 * Holds one settings profile as a flat set of public auto-properties: identity and ownership keys
 * first, then print settings. Most settings come as a pair, a base value plus a nullable companion
 * of the same type whose name ends in Over, so the companion can be null independently of its
 * base, which as a value type always holds something. No property validates, derives, clamps or
 * links values, and setting one never changes another. Any consistency between related members has
 * to be kept by whoever fills the record. Under record-generated equality, two instances compare
 * member by member.
 */
using Aura2.Aura.Models.Enums;
using Aura2.SettingsDB.Enums;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Aura.Models.DTO.Settings
{
    public partial record ProfileDTO
    {
        #region Mutable read only Properties

        /// <summary>
        /// Every member of this group has a public setter like the rest of the record, so any
        /// holder of the instance can reassign Id. A new instance holds default(Guid) here, because
        /// nothing in the record generates an identifier.
        /// </summary>
        public System.Guid Id { get; set; }

        /// <summary>
        /// CompanyId, UserId and ProjectId are independent nullable keys. The record neither
        /// requires one of them nor stops all three being set at once, and null stays distinct from
        /// any Guid value, including the default one.
        /// </summary>
        public System.Nullable<System.Guid> CompanyId { get; set; }

        public System.Nullable<System.Guid> UserId { get; set; }

        public System.Nullable<System.Guid> ProjectId { get; set; }

        /// <summary>
        /// A new instance holds the enum's zero value here, whether or not that is a declared
        /// member. The setter also accepts any integer cast to the enum type.
        /// </summary>
        public Aura2.Aura.Models.Enums.Edition Edition { get; set; }

        /// <summary>
        /// Nothing in the record increments or compares Version. A record with-copy keeps the same
        /// number unless the caller assigns a new one in the with-expression.
        /// </summary>
        public int Version { get; set; }

        /// <summary>
        /// This flag has no companion, unlike most booleans further down, so it can only be true or
        /// false.
        /// </summary>
        public bool IsBelmetoApproved { get; set; }

        #endregion Mutable read only Properties

        #region Mutable writable Properties

        /// <summary>
        /// Because string is a reference type, NameOver needs no Nullable wrapper. Null already
        /// expresses absence, both here and for the other string pairs such as StartGcode and
        /// Description.
        /// </summary>
        public string Name { get; set; }

        public string NameOver { get; set; }

        /// <summary>
        /// A Nullable&lt;bool&gt; companion has three states. For IsUniversalOver = null, a test
        /// written as IsUniversalOver == true yields false, the same as for false. Only HasValue
        /// tells null apart from an explicit false.
        /// </summary>
        public bool IsUniversal { get; set; }

        public System.Nullable<bool> IsUniversalOver { get; set; }

        public bool GenerateBrim { get; set; }

        public System.Nullable<bool> GenerateBrimOver { get; set; }

        public bool GenerateBrimInHoles { get; set; }

        public System.Nullable<bool> GenerateBrimInHolesOver { get; set; }

        /// <summary>
        /// BrimEWCoeff and the BrimEWMM member declared much later are separate stored fields.
        /// Nothing in the record computes one from the other, so each must be set on its own.
        /// </summary>
        public double BrimEWCoeff { get; set; }

        public System.Nullable<double> BrimEWCoeffOver { get; set; }

        public double BrimExtrusionMultP { get; set; }

        public System.Nullable<double> BrimExtrusionMultPOver { get; set; }

        /// <summary>
        /// BrimLoopsOver = 0 is a real value, not an absence: HasValue is true for 0 and false only
        /// for null.
        /// </summary>
        public int BrimLoops { get; set; }

        public System.Nullable<int> BrimLoopsOver { get; set; }

        public double BrimDistanceToPart { get; set; }

        public System.Nullable<double> BrimDistanceToPartOver { get; set; }

        /// <summary>
        /// InfillFCellularEW and the later InfillFCellularEWMM exist side by side as unrelated
        /// fields. Changing one leaves the other as it was.
        /// </summary>
        public double InfillFCellularEW { get; set; }

        public System.Nullable<double> InfillFCellularEWOver { get; set; }

        /// <summary>
        /// No range is enforced on the percent, coefficient or multiplier doubles anywhere in the
        /// record. Negative numbers, NaN and infinity are all stored exactly as assigned.
        /// </summary>
        public double InfillFCellularExtrusionFPercent { get; set; }

        public System.Nullable<double> InfillFCellularExtrusionFPercentOver { get; set; }

        public double InfillFCellularSpeedCoeff { get; set; }

        public System.Nullable<double> InfillFCellularSpeedCoeffOver { get; set; }

        public double InfillFCellularMinSegmentLength { get; set; }

        public System.Nullable<double> InfillFCellularMinSegmentLengthOver { get; set; }

        public double InfillFCellularExtendIntoPerimeters { get; set; }

        public System.Nullable<double> InfillFCellularExtendIntoPerimetersOver { get; set; }

        public double InfillPCellularExtrusionMultP { get; set; }

        public System.Nullable<double> InfillPCellularExtrusionMultPOver { get; set; }

        public double InfillPCellularEWCoeff { get; set; }

        public System.Nullable<double> InfillPCellularEWCoeffOver { get; set; }

        /// <summary>
        /// The setter accepts any underlying integer cast to InfillType, so a value such as
        /// (InfillType)99 can be stored even if no member has that number. The same holds for every
        /// enum-typed property here and its companion.
        /// </summary>
        public Aura2.Aura.Models.Enums.InfillType InfillPCellularFillType { get; set; }

        public System.Nullable<Aura2.Aura.Models.Enums.InfillType> InfillPCellularFillTypeOver { get; set; }

        /// <summary>
        /// The density is an int, so 12.5 cannot be stored and an explicit cast of 12.5 truncates
        /// to 12. SupportFillDensity, by contrast, is a double.
        /// </summary>
        public int InfillPCellularFillDensity { get; set; }

        public System.Nullable<int> InfillPCellularFillDensityOver { get; set; }

        /// <summary>
        /// Angle and step are independent doubles with no wrapping into a fixed range, so 450 stays
        /// 450 rather than becoming 90.
        /// </summary>
        public double InfillPCellularFillAngle { get; set; }

        public System.Nullable<double> InfillPCellularFillAngleOver { get; set; }

        public double InfillPCellularFillAngleStep { get; set; }

        public System.Nullable<double> InfillPCellularFillAngleStepOver { get; set; }

        public int InfillPCellularSpeed { get; set; }

        public System.Nullable<int> InfillPCellularSpeedOver { get; set; }

        /// <summary>
        /// Inset0PrintOrder has no Over companion, unlike the other Inset0 settings that follow it.
        /// </summary>
        public int Inset0PrintOrder { get; set; }

        public double Inset0ExtrusionMultP { get; set; }

        public System.Nullable<double> Inset0ExtrusionMultPOver { get; set; }

        public double Inset0EWCoeff { get; set; }

        public System.Nullable<double> Inset0EWCoeffOver { get; set; }

        public int Inset0Count { get; set; }

        public System.Nullable<int> Inset0CountOver { get; set; }

        public int Inset0Speed { get; set; }

        public System.Nullable<int> Inset0SpeedOver { get; set; }

        /// <summary>
        /// The sign of either expansion is not restricted, so negative values are kept as given.
        /// </summary>
        public double OuterContourExpansion { get; set; }

        public System.Nullable<double> OuterContourExpansionOver { get; set; }

        public double HolesExpansion { get; set; }

        public System.Nullable<double> HolesExpansionOver { get; set; }

        public double FLExtrusionMultP { get; set; }

        public System.Nullable<double> FLExtrusionMultPOver { get; set; }

        /// <summary>
        /// FlewCoeff is capitalised differently from FLExtrusionMultP and FLThickness.
        /// System.Text.Json matches property names case-sensitively unless its options say
        /// otherwise, so incoming data must use this exact spelling.
        /// </summary>
        public double FlewCoeff { get; set; }

        public System.Nullable<double> FlewCoeffOver { get; set; }

        public double FLThickness { get; set; }

        public System.Nullable<double> FLThicknessOver { get; set; }

        public int FLSpeed { get; set; }

        public System.Nullable<int> FLSpeedOver { get; set; }

        /// <summary>
        /// The generate flags for the top and bottom interface are independent of their layer
        /// counts. A count is kept even while its flag is false.
        /// </summary>
        public bool GenerateSupportTopInterface { get; set; }

        public System.Nullable<bool> GenerateSupportTopInterfaceOver { get; set; }

        public bool GenerateSupportBottomInterface { get; set; }

        public System.Nullable<bool> GenerateSupportBottomInterfaceOver { get; set; }

        public int SupportTopInterfaceLayerCount { get; set; }

        public System.Nullable<int> SupportTopInterfaceLayerCountOver { get; set; }

        public int SupportBottomInterfaceLayerCount { get; set; }

        public System.Nullable<int> SupportBottomInterfaceLayerCountOver { get; set; }

        /// <summary>
        /// The name is spelled MultrP, not MultP as in the other multiplier members. Code or data
        /// that looks this property up by name must use this spelling.
        /// </summary>
        public double SupportInterfaceExtrusionMultrP { get; set; }

        public System.Nullable<double> SupportInterfaceExtrusionMultrPOver { get; set; }

        public int SupportInterfaceShellLoopsCount { get; set; }

        public System.Nullable<int> SupportInterfaceShellLoopsCountOver { get; set; }

        public double SupportInterfaceEWCoeff { get; set; }

        public System.Nullable<double> SupportInterfaceEWCoeffOver { get; set; }

        public int SupportInterfaceFillDensity { get; set; }

        public System.Nullable<int> SupportInterfaceFillDensityOver { get; set; }

        public int SupportInterfaceSpeed { get; set; }

        public System.Nullable<int> SupportInterfaceSpeedOver { get; set; }

        /// <summary>
        /// The property has the same name as its enum type. The fully qualified type name keeps the
        /// declaration unambiguous inside the record.
        /// </summary>
        public Aura2.Aura.Models.Enums.TreeInterfaceSupportInfillType TreeInterfaceSupportInfillType { get; set; }

        public System.Nullable<Aura2.Aura.Models.Enums.TreeInterfaceSupportInfillType> TreeInterfaceSupportInfillTypeOver { get; set; }

        public double MacroLayerHeight { get; set; }

        public System.Nullable<double> MacroLayerHeightOver { get; set; }

        /// <summary>
        /// The RatioToMacro members are ints, so a value like 1.5 cannot be held. Nothing in the
        /// record relates them to MacroLayerHeight or checks that they are positive.
        /// </summary>
        public int Inset0RatioToMacro { get; set; }

        public System.Nullable<int> Inset0RatioToMacroOver { get; set; }

        public int InsetXPRatioToMacro { get; set; }

        public System.Nullable<int> InsetXPRatioToMacroOver { get; set; }

        public int InfillRatioToMacro { get; set; }

        public System.Nullable<int> InfillRatioToMacroOver { get; set; }

        public int SupportThickRatioToMacro { get; set; }

        public System.Nullable<int> SupportThickRatioToMacroOver { get; set; }

        public bool DoZHop { get; set; }

        public System.Nullable<bool> DoZHopOver { get; set; }

        public bool DoAvoidCrossingPerimeters { get; set; }

        public System.Nullable<bool> DoAvoidCrossingPerimetersOver { get; set; }

        /// <summary>
        /// The inner and outer offset coefficients are stored independently, and neither is limited
        /// by the other.
        /// </summary>
        public double AvoidCrossingInnerOffsetCoeff { get; set; }

        public System.Nullable<double> AvoidCrossingInnerOffsetCoeffOver { get; set; }

        public double AvoidCrossingOuterOffsetCoeff { get; set; }

        public System.Nullable<double> AvoidCrossingOuterOffsetCoeffOver { get; set; }

        public bool DoRetractOnlyWhenCrossingPerimeters { get; set; }

        public System.Nullable<bool> DoRetractOnlyWhenCrossingPerimetersOver { get; set; }

        public bool DoRetractOnLayerChange { get; set; }

        public System.Nullable<bool> DoRetractOnLayerChangeOver { get; set; }

        public bool DoCoastAtEnd { get; set; }

        public System.Nullable<bool> DoCoastAtEndOver { get; set; }

        public bool DoWipeNozzle { get; set; }

        public System.Nullable<bool> DoWipeNozzleOver { get; set; }

        public double InfillExtensionIntoPerimeters { get; set; }

        public System.Nullable<double> InfillExtensionIntoPerimetersOver { get; set; }

        /// <summary>
        /// The whole-number type means a time such as 7.5 cannot be stored here without truncation.
        /// </summary>
        public int MinLayerTimeForSlowing { get; set; }

        public System.Nullable<int> MinLayerTimeForSlowingOver { get; set; }

        public double TrimGapRatio { get; set; }

        public System.Nullable<double> TrimGapRatioOver { get; set; }

        /// <summary>
        /// StartGcode and EndGCode are capitalised differently. Case-sensitive name matching, such
        /// as the System.Text.Json default, needs each exact form.
        /// </summary>
        public string StartGcode { get; set; }

        public string StartGcodeOver { get; set; }

        public string EndGCode { get; set; }

        public string EndGCodeOver { get; set; }

        /// <summary>
        /// Description, like the other strings, defaults to null on a new instance, not to any
        /// text.
        /// </summary>
        public string Description { get; set; }

        public string DescriptionOver { get; set; }

        public bool GenerateOverhangInsets { get; set; }

        public System.Nullable<bool> GenerateOverhangInsetsOver { get; set; }

        public double OverhangInsetPFlowMultiplier { get; set; }

        public System.Nullable<double> OverhangInsetPFlowMultiplierOver { get; set; }

        public int OverhangInsetPSpeed { get; set; }

        public System.Nullable<int> OverhangInsetPSpeedOver { get; set; }

        public bool GenerateOverhangInfill { get; set; }

        public System.Nullable<bool> GenerateOverhangInfillOver { get; set; }

        /// <summary>
        /// The signed type allows a negative shift, so -10 is stored as given.
        /// </summary>
        public int OverhangInfillTemperatureShift { get; set; }

        public System.Nullable<int> OverhangInfillTemperatureShiftOver { get; set; }

        public double OverhangInfillPExtrusionMult { get; set; }

        public System.Nullable<double> OverhangInfillPExtrusionMultOver { get; set; }

        public int OverhangInfillPSpeed { get; set; }

        public System.Nullable<int> OverhangInfillPSpeedOver { get; set; }

        /// <summary>
        /// OverhangInfillPFanSpeed keeps its value even when OverhangInfillPOverrideFanSpeed is
        /// false. The record does not clear or ignore one based on the other.
        /// </summary>
        public int OverhangInfillPFanSpeed { get; set; }

        public System.Nullable<int> OverhangInfillPFanSpeedOver { get; set; }

        public bool OverhangInfillPOverrideFanSpeed { get; set; }

        public System.Nullable<bool> OverhangInfillPOverrideFanSpeedOver { get; set; }

        public double InsetXPExtrusionMultP { get; set; }

        public System.Nullable<double> InsetXPExtrusionMultPOver { get; set; }

        public double InsetXPEWCoeff { get; set; }

        public System.Nullable<double> InsetXPEWCoeffOver { get; set; }

        public int InsetXPCount { get; set; }

        public System.Nullable<int> InsetXPCountOver { get; set; }

        public int InsetXPSpeed { get; set; }

        public System.Nullable<int> InsetXPSpeedOver { get; set; }

        /// <summary>
        /// AllowGenerateFiber has no companion, unlike FiberDoZHopAfterCut just below it.
        /// </summary>
        public bool AllowGenerateFiber { get; set; }

        public bool FiberDoZHopAfterCut { get; set; }

        public System.Nullable<bool> FiberDoZHopAfterCutOver { get; set; }

        public Aura2.Aura.Models.Enums.FiberPrintOrder FiberPrintOrder { get; set; }

        public System.Nullable<Aura2.Aura.Models.Enums.FiberPrintOrder> FiberPrintOrderOver { get; set; }

        /// <summary>
        /// Each of the Start, Normal and Finish phases has its own Max, Min and MinLimit ints. No
        /// ordering is enforced, so a FiberStartMinSpeed of 50 with a FiberStartMaxSpeed of 30 is
        /// stored unchanged.
        /// </summary>
        public int FiberStartMaxSpeed { get; set; }

        public System.Nullable<int> FiberStartMaxSpeedOver { get; set; }

        public int FiberStartMinSpeed { get; set; }

        public System.Nullable<int> FiberStartMinSpeedOver { get; set; }

        public int FiberStartMinLimitSpeed { get; set; }

        public System.Nullable<int> FiberStartMinLimitSpeedOver { get; set; }

        public int FiberNormalMaxSpeed { get; set; }

        public System.Nullable<int> FiberNormalMaxSpeedOver { get; set; }

        public int FiberNormalMinSpeed { get; set; }

        public System.Nullable<int> FiberNormalMinSpeedOver { get; set; }

        public int FiberNormalMinLimitSpeed { get; set; }

        public System.Nullable<int> FiberNormalMinLimitSpeedOver { get; set; }

        public int FiberFinishMaxSpeed { get; set; }

        public System.Nullable<int> FiberFinishMaxSpeedOver { get; set; }

        public int FiberFinishMinSpeed { get; set; }

        public System.Nullable<int> FiberFinishMinSpeedOver { get; set; }

        public int FiberFinishMinLimitSpeed { get; set; }

        public System.Nullable<int> FiberFinishMinLimitSpeedOver { get; set; }

        /// <summary>
        /// The flag and the correction-move values are independent. CorrectionMoveSpeed is a
        /// double, while most speeds in this record are ints.
        /// </summary>
        public bool OverrideCorrectionSegmentSpeed { get; set; }

        public System.Nullable<bool> OverrideCorrectionSegmentSpeedOver { get; set; }

        public double CorrectionMoveSpeed { get; set; }

        public System.Nullable<double> CorrectionMoveSpeedOver { get; set; }

        public double CorrectionMoveFiberFeedrate { get; set; }

        public System.Nullable<double> CorrectionMoveFiberFeedrateOver { get; set; }

        public double FiberMinRadius { get; set; }

        public System.Nullable<double> FiberMinRadiusOver { get; set; }

        public double FiberMaxArcSegmentLength { get; set; }

        public System.Nullable<double> FiberMaxArcSegmentLengthOver { get; set; }

        public double FiberStartLength { get; set; }

        public System.Nullable<double> FiberStartLengthOver { get; set; }

        public double FiberSlowLength { get; set; }

        public System.Nullable<double> FiberSlowLengthOver { get; set; }

        public double FiberTensionLength { get; set; }

        public System.Nullable<double> FiberTensionLengthOver { get; set; }

        public double FiberTensionFeedrate { get; set; }

        public System.Nullable<double> FiberTensionFeedrateOver { get; set; }

        /// <summary>
        /// The fraction is not clamped to the range 0 to 1, so 1.5 or -0.2 is kept as assigned.
        /// </summary>
        public double FiberTensionReleaseFraction { get; set; }

        public System.Nullable<double> FiberTensionReleaseFractionOver { get; set; }

        public double FiberAfterCutExtrusionMultP { get; set; }

        public System.Nullable<double> FiberAfterCutExtrusionMultPOver { get; set; }

        /// <summary>
        /// The fiber infill flag does not reset the pattern-specific values below when it is false.
        /// They persist regardless.
        /// </summary>
        public bool GenerateFiberInfill { get; set; }

        public System.Nullable<bool> GenerateFiberInfillOver { get; set; }

        public Aura2.Aura.Models.Enums.FiberInfillType InfillFType { get; set; }

        public System.Nullable<Aura2.Aura.Models.Enums.FiberInfillType> InfillFTypeOver { get; set; }

        /// <summary>
        /// The fiber infill angles and densities are ints, while the plastic infill angles above
        /// are doubles. Putting 22.5 into one of these takes an explicit cast, which truncates it
        /// to 22.
        /// </summary>
        public int InfillFRhombicFillDensity { get; set; }

        public System.Nullable<int> InfillFRhombicFillDensityOver { get; set; }

        public int InfillFRhombicFirstRibAngle { get; set; }

        public System.Nullable<int> InfillFRhombicFirstRibAngleOver { get; set; }

        public int InfillFRhombicSecondRibAngle { get; set; }

        public System.Nullable<int> InfillFRhombicSecondRibAngleOver { get; set; }

        public int InfillFAnisogridFillDensity { get; set; }

        public System.Nullable<int> InfillFAnisogridFillDensityOver { get; set; }

        public int InfillFAnisogridFillAngle { get; set; }

        public System.Nullable<int> InfillFAnisogridFillAngleOver { get; set; }

        public int InfillFAnisogridRibsAngle { get; set; }

        public System.Nullable<int> InfillFAnisogridRibsAngleOver { get; set; }

        public int InfillFIsogridFillDensity { get; set; }

        public System.Nullable<int> InfillFIsogridFillDensityOver { get; set; }

        public int InfillFIsogridFillAngle { get; set; }

        public System.Nullable<int> InfillFIsogridFillAngleOver { get; set; }

        public int InfillFTetragridFillDensity { get; set; }

        public System.Nullable<int> InfillFTetragridFillDensityOver { get; set; }

        public int InfillFTetragridFillAngle { get; set; }

        public System.Nullable<int> InfillFTetragridFillAngleOver { get; set; }

        public int InfillFTetragridRibsAngle { get; set; }

        public System.Nullable<int> InfillFTetragridRibsAngleOver { get; set; }

        public int InfillFTetragridSideAngle { get; set; }

        public System.Nullable<int> InfillFTetragridSideAngleOver { get; set; }

        /// <summary>
        /// The angle list is a free-form string that this record neither parses nor validates. Its
        /// syntax and any separators rest entirely with the code that reads it.
        /// </summary>
        public string InfillFSolidAngleList { get; set; }

        public string InfillFSolidAngleListOver { get; set; }

        public Aura2.Aura.Models.Enums.AnisogridRibPlacement InfillFAnisogridRibPlacement { get; set; }

        public System.Nullable<Aura2.Aura.Models.Enums.AnisogridRibPlacement> InfillFAnisogridRibPlacementOver { get; set; }

        /// <summary>
        /// GenerateFiberPerimeters and MustGenerateFiberPerimeters, declared later, are separate
        /// flags with no interlock between them here.
        /// </summary>
        public bool GenerateFiberPerimeters { get; set; }

        public System.Nullable<bool> GenerateFiberPerimetersOver { get; set; }

        public int InsetFOuterCount { get; set; }

        public System.Nullable<int> InsetFOuterCountOver { get; set; }

        public int InsetFInnerCount { get; set; }

        public System.Nullable<int> InsetFInnerCountOver { get; set; }

        public int InsetXPOuterWithFiberCount { get; set; }

        public System.Nullable<int> InsetXPOuterWithFiberCountOver { get; set; }

        public int InsetXPInnerWithFiberCount { get; set; }

        public System.Nullable<int> InsetXPInnerWithFiberCountOver { get; set; }

        /// <summary>
        /// InsetXFEW and InsetXFEWMM, declared later, are stored separately. A new value in one
        /// does not flow to the other.
        /// </summary>
        public double InsetXFEW { get; set; }

        public System.Nullable<double> InsetXFEWOver { get; set; }

        public double InsetXFExtrusionFPercent { get; set; }

        public System.Nullable<double> InsetXFExtrusionFPercentOver { get; set; }

        public double InsetXFSpeedCoeff { get; set; }

        public System.Nullable<double> InsetXFSpeedCoeffOver { get; set; }

        public double MinimumPerimeterLength { get; set; }

        public System.Nullable<double> MinimumPerimeterLengthOver { get; set; }

        public bool GenerateSkirt { get; set; }

        public System.Nullable<bool> GenerateSkirtOver { get; set; }

        public double SkirtExtrusionMultP { get; set; }

        public System.Nullable<double> SkirtExtrusionMultPOver { get; set; }

        public double SkirtDistance { get; set; }

        public System.Nullable<double> SkirtDistanceOver { get; set; }

        public int SkirtLoops { get; set; }

        public System.Nullable<int> SkirtLoopsOver { get; set; }

        public double InfillFSolidEW { get; set; }

        public System.Nullable<double> InfillFSolidEWOver { get; set; }

        public double InfillFSolidExtrusionFPercent { get; set; }

        public System.Nullable<double> InfillFSolidExtrusionFPercentOver { get; set; }

        public double InfillFSolidSpeedCoeff { get; set; }

        public System.Nullable<double> InfillFSolidSpeedCoeffOver { get; set; }

        public double InfillFSolidMinSegmentLength { get; set; }

        public System.Nullable<double> InfillFSolidMinSegmentLengthOver { get; set; }

        public double InfillFSolidExtendIntoPerimeters { get; set; }

        public System.Nullable<double> InfillFSolidExtendIntoPerimetersOver { get; set; }

        /// <summary>
        /// This combined layer count is a separate field from InfillSTopLayerCount and
        /// InfillSBottomLayerCount further down. The record keeps no sum or other relation among
        /// them.
        /// </summary>
        public int InfillPSolidBottomTopLayerCount { get; set; }

        public System.Nullable<int> InfillPSolidBottomTopLayerCountOver { get; set; }

        public bool InfillPSolidDoThinLayersOnTop { get; set; }

        public System.Nullable<bool> InfillPSolidDoThinLayersOnTopOver { get; set; }

        /// <summary>
        /// SolidInfillType comes from a different enum namespace than InfillType and the support
        /// enums. Distinct enum types need an explicit cast between them even when member names
        /// match.
        /// </summary>
        public Aura2.SettingsDB.Enums.SolidInfillType TopMostSkinInfillPattern { get; set; }

        public System.Nullable<Aura2.SettingsDB.Enums.SolidInfillType> TopMostSkinInfillPatternOver { get; set; }

        public double TopMostSkinExtrusionMultP { get; set; }

        public System.Nullable<double> TopMostSkinExtrusionMultPOver { get; set; }

        public double TopMostSkinEWCoeff { get; set; }

        public System.Nullable<double> TopMostSkinEWCoeffOver { get; set; }

        public int TopMostSkinSpeed { get; set; }

        public System.Nullable<int> TopMostSkinSpeedOver { get; set; }

        public double TopMostSkinInfillAngle { get; set; }

        public System.Nullable<double> TopMostSkinInfillAngleOver { get; set; }

        public double TopMostSkinInfillExtendIntoPerimeterRatio { get; set; }

        public System.Nullable<double> TopMostSkinInfillExtendIntoPerimeterRatioOver { get; set; }

        /// <summary>
        /// TopIntermediateSkinInfillAngleStep is declared much later and, unlike most members of
        /// this group, has no companion.
        /// </summary>
        public Aura2.SettingsDB.Enums.SolidInfillType TopIntermediateSkinInfillPattern { get; set; }

        public System.Nullable<Aura2.SettingsDB.Enums.SolidInfillType> TopIntermediateSkinInfillPatternOver { get; set; }

        public double TopIntermediateSkinExtrusionMultP { get; set; }

        public System.Nullable<double> TopIntermediateSkinExtrusionMultPOver { get; set; }

        public double TopIntermediateSkinEWCoeff { get; set; }

        public System.Nullable<double> TopIntermediateSkinEWCoeffOver { get; set; }

        public int TopIntermediateSkinSpeed { get; set; }

        public System.Nullable<int> TopIntermediateSkinSpeedOver { get; set; }

        public double TopIntermediateSkinInfillAngle { get; set; }

        public System.Nullable<double> TopIntermediateSkinInfillAngleOver { get; set; }

        public double TopIntermediateSkinInfillExtendIntoPerimeterRatio { get; set; }

        public System.Nullable<double> TopIntermediateSkinInfillExtendIntoPerimeterRatioOver { get; set; }

        /// <summary>
        /// The BottomSkin group is separate from the BottomMostSkin and BottomIntermediateSkin
        /// groups declared later. Setting one group copies nothing into the others.
        /// </summary>
        public Aura2.SettingsDB.Enums.SolidInfillType BottomSkinInfillPattern { get; set; }

        public System.Nullable<Aura2.SettingsDB.Enums.SolidInfillType> BottomSkinInfillPatternOver { get; set; }

        public double BottomSkinExtrusionMultP { get; set; }

        public System.Nullable<double> BottomSkinExtrusionMultPOver { get; set; }

        public double BottomSkinEWCoeff { get; set; }

        public System.Nullable<double> BottomSkinEWCoeffOver { get; set; }

        public int BottomSkinSpeed { get; set; }

        public System.Nullable<int> BottomSkinSpeedOver { get; set; }

        public double BottomSkinInfillAngle { get; set; }

        public System.Nullable<double> BottomSkinInfillAngleOver { get; set; }

        public double BottomSkinInfillExtendIntoPerimeterRatio { get; set; }

        public System.Nullable<double> BottomSkinInfillExtendIntoPerimeterRatioOver { get; set; }

        /// <summary>
        /// MicroInfillType is its own enum type, distinct from SolidInfillType, even though both
        /// share the same namespace.
        /// </summary>
        public Aura2.SettingsDB.Enums.MicroInfillType InfillPMicroFillPattern { get; set; }

        public System.Nullable<Aura2.SettingsDB.Enums.MicroInfillType> InfillPMicroFillPatternOver { get; set; }

        public double InfillPMicroExtrusionMultP { get; set; }

        public System.Nullable<double> InfillPMicroExtrusionMultPOver { get; set; }

        public int InfillPMicroSpeed { get; set; }

        public System.Nullable<int> InfillPMicroSpeedOver { get; set; }

        public double InfillPMicroFillAngle { get; set; }

        public System.Nullable<double> InfillPMicroFillAngleOver { get; set; }

        public double InfillPMicroFillAngleStep { get; set; }

        public System.Nullable<double> InfillPMicroFillAngleStepOver { get; set; }

        public double InfillPMicroInfillExtendIntoPerimeterRatio { get; set; }

        public System.Nullable<double> InfillPMicroInfillExtendIntoPerimeterRatioOver { get; set; }

        public bool GenerateSupport { get; set; }

        public System.Nullable<bool> GenerateSupportOver { get; set; }

        public double SupportExtrusionMultP { get; set; }

        public System.Nullable<double> SupportExtrusionMultPOver { get; set; }

        public double SupportEWCoeff { get; set; }

        public System.Nullable<double> SupportEWCoeffOver { get; set; }

        /// <summary>
        /// SupportFillType is enum-typed, whereas SupportType further down is a plain int. The two
        /// are not linked.
        /// </summary>
        public Aura2.Aura.Models.Enums.SupportInfillType SupportFillType { get; set; }

        public System.Nullable<Aura2.Aura.Models.Enums.SupportInfillType> SupportFillTypeOver { get; set; }

        /// <summary>
        /// Unlike the int densities elsewhere, this density is a double, so 12.5 is stored exactly.
        /// </summary>
        public double SupportFillDensity { get; set; }

        public System.Nullable<double> SupportFillDensityOver { get; set; }

        public double ClassicSupportBaseFillAngle { get; set; }

        public System.Nullable<double> ClassicSupportBaseFillAngleOver { get; set; }

        public int SupportShellLoopsCount { get; set; }

        public System.Nullable<int> SupportShellLoopsCountOver { get; set; }

        public int SupportSpeed { get; set; }

        public System.Nullable<int> SupportSpeedOver { get; set; }

        /// <summary>
        /// The air-gap flag does not clear the gap values when false.
        /// </summary>
        public bool SupportDoAirgaps { get; set; }

        public System.Nullable<bool> SupportDoAirgapsOver { get; set; }

        /// <summary>
        /// The top gap is an int and the bottom gap a double, so a top value of 0.2 cannot be
        /// stored, while a bottom value of 0.2 can.
        /// </summary>
        public int SupportAirGapTop { get; set; }

        public System.Nullable<int> SupportAirGapTopOver { get; set; }

        public double SupportAirGapBottom { get; set; }

        public System.Nullable<double> SupportAirGapBottomOver { get; set; }

        public double ClassicSupportXYDistance { get; set; }

        public System.Nullable<double> ClassicSupportXYDistanceOver { get; set; }

        public double ClassicSupportExpansion { get; set; }

        public System.Nullable<double> ClassicSupportExpansionOver { get; set; }

        /// <summary>
        /// Unlike ClassicSupportExpansion just above, the base value itself is nullable here. Both
        /// it and its companion can be null at once, and readers have to handle an absent base.
        /// </summary>
        public double? TreeSupportExpansion { get; set; }

        public System.Nullable<double> TreeSupportExpansionOver { get; set; }

        public double SelfSupportDistanceCoeff { get; set; }

        public System.Nullable<double> SelfSupportDistanceCoeffOver { get; set; }

        public bool GenerateInternalSupport { get; set; }

        public System.Nullable<bool> GenerateInternalSupportOver { get; set; }

        public bool GenerateWipeTower { get; set; }

        public System.Nullable<bool> GenerateWipeTowerOver { get; set; }

        /// <summary>
        /// Position and size are unconstrained doubles. A negative width or length is stored as
        /// given.
        /// </summary>
        public double WipeTowerPosX { get; set; }

        public System.Nullable<double> WipeTowerPosXOver { get; set; }

        public double WipeTowerPosY { get; set; }

        public System.Nullable<double> WipeTowerPosYOver { get; set; }

        public double WipeTowerWidth { get; set; }

        public System.Nullable<double> WipeTowerWidthOver { get; set; }

        public double WipeTowerLength { get; set; }

        public System.Nullable<double> WipeTowerLengthOver { get; set; }

        /// <summary>
        /// The tower loop count and the tower brim loop count are independent ints with no ordering
        /// between them.
        /// </summary>
        public int WipeTowerLoopsCount { get; set; }

        public System.Nullable<int> WipeTowerLoopsCountOver { get; set; }

        public int WipeTowerBrimLoopsCount { get; set; }

        public System.Nullable<int> WipeTowerBrimLoopsCountOver { get; set; }

        public int InfillSTopLayerCount { get; set; }

        public System.Nullable<int> InfillSTopLayerCountOver { get; set; }

        public int InfillSBottomLayerCount { get; set; }

        public System.Nullable<int> InfillSBottomLayerCountOver { get; set; }

        /// <summary>
        /// A plain nullable int rather than an enum, so any integer is accepted. The record defines
        /// no meaning for the numbers.
        /// </summary>
        public int? CurrentTreeSupportStyle { get; set; }

        public int? CurrentTreeSupportStyleOver { get; set; }

        /// <summary>
        /// The tree threshold angle is an int?, while the tree branch angles that follow are
        /// double?. Fractional degrees fit only the latter.
        /// </summary>
        public int? TreeSupportThresholdAngle { get; set; }

        public int? TreeSupportThresholdAngleOver { get; set; }

        public double? TreeSupportBranchDistance { get; set; }

        public System.Nullable<double> TreeSupportBranchDistanceOver { get; set; }

        public double? TreeSupportBranchDiameter { get; set; }

        public System.Nullable<double> TreeSupportBranchDiameterOver { get; set; }

        public double? TreeSupportBranchAngle { get; set; }

        public System.Nullable<double> TreeSupportBranchAngleOver { get; set; }

        public double? TreeSupportBranchDiameterAngle { get; set; }

        public System.Nullable<double> TreeSupportBranchDiameterAngleOver { get; set; }

        /// <summary>
        /// Unlike the nullable branch values just above, the XY distance is a plain double and
        /// always holds a value.
        /// </summary>
        public double TreeSupportXYDistance { get; set; }

        public System.Nullable<double> TreeSupportXYDistanceOver { get; set; }

        public bool TreeSupportAutoBrim { get; set; }

        public System.Nullable<bool> TreeSupportAutoBrimOver { get; set; }

        public bool ClassicSupportAutoBrim { get; set; }

        public System.Nullable<bool> ClassicSupportAutoBrimOver { get; set; }

        /// <summary>
        /// Both brim widths are declared before their companions, breaking the base-then-companion
        /// order used elsewhere. Code that pairs members by position instead of by name would
        /// mismatch here.
        /// </summary>
        public double TreeSupportBrimWidth { get; set; }

        public double ClassicSupportBrimWidth { get; set; }

        public System.Nullable<double> TreeSupportBrimWidthOver { get; set; }

        public System.Nullable<double> ClassicSupportBrimWidthOver { get; set; }

        public double TreeSupportTopZDistance { get; set; }

        public System.Nullable<double> TreeSupportTopZDistanceOver { get; set; }

        public double TreeSupportBottomZDistance { get; set; }

        public System.Nullable<double> TreeSupportBottomZDistanceOver { get; set; }

        public bool TreeSupportUseIndependentLayerHeight { get; set; }

        public System.Nullable<bool> TreeSupportUseIndependentLayerHeightOver { get; set; }

        /// <summary>
        /// Minimum and maximum layer heights are stored separately. Nothing keeps Min no greater
        /// than Max, so 0.3 and 0.1 are accepted as given.
        /// </summary>
        public double TreeSupportMinLayerHeight { get; set; }

        public System.Nullable<double> TreeSupportMinLayerHeightOver { get; set; }

        public double TreeSupportMaxLayerHeight { get; set; }

        public System.Nullable<double> TreeSupportMaxLayerHeightOver { get; set; }

        public double TreeSupportInterfaceFillAngle { get; set; }

        public System.Nullable<double> TreeSupportInterfaceFillAngleOver { get; set; }

        public double TreeSupportInterfaceFillAngleStep { get; set; }

        public System.Nullable<double> TreeSupportInterfaceFillAngleStepOver { get; set; }

        /// <summary>
        /// The body infill type is an int with an int? companion rather than an enum, so no named
        /// set of values restricts it.
        /// </summary>
        public int TreeSupportBodyInfillType { get; set; }

        public int? TreeSupportBodyInfillTypeOver { get; set; }

        public int TreeSupportHybridNormalFillType { get; set; }

        public int? TreeSupportHybridNormalFillTypeOver { get; set; }

        public int TreeSupportBodyFillDensity { get; set; }

        public int? TreeSupportBodyFillDensityOver { get; set; }

        public double TreeSupportBodyFillAngle { get; set; }

        public System.Nullable<double> TreeSupportBodyFillAngleOver { get; set; }

        public double TreeSupportBodyFillAngleStep { get; set; }

        public System.Nullable<double> TreeSupportBodyFillAngleStepOver { get; set; }

        public int TreeSupportWallCount { get; set; }

        public int? TreeSupportWallCountOver { get; set; }

        /// <summary>
        /// The mode is an int, so it takes any integer, with no meaning attached to the numbers
        /// here.
        /// </summary>
        public int TreeSupportMode { get; set; }

        public int? TreeSupportModeOver { get; set; }

        public bool TreeSupportCriticalRegionsOnly { get; set; }

        public System.Nullable<bool> TreeSupportCriticalRegionsOnlyOver { get; set; }

        public bool TreeSupportRemoveSmallOverhangs { get; set; }

        public System.Nullable<bool> TreeSupportRemoveSmallOverhangsOver { get; set; }

        /// <summary>
        /// The allowed and preferred branch angles are independent doubles. The preferred angle may
        /// exceed the other, and nothing flags it.
        /// </summary>
        public double OrganicTreeSupportBranchAngle { get; set; }

        public System.Nullable<double> OrganicTreeSupportBranchAngleOver { get; set; }

        public double OrganicTreeSupportPreferredBranchAngle { get; set; }

        public System.Nullable<double> OrganicTreeSupportPreferredBranchAngleOver { get; set; }

        public double OrganicTreeSupportBranchDistance { get; set; }

        public System.Nullable<double> OrganicTreeSupportBranchDistanceOver { get; set; }

        public double OrganicTreeSupportBranchDiameter { get; set; }

        public System.Nullable<double> OrganicTreeSupportBranchDiameterOver { get; set; }

        public double OrganicTreeSupportTipDiameter { get; set; }

        public System.Nullable<double> OrganicTreeSupportTipDiameterOver { get; set; }

        /// <summary>
        /// Unlike the nullable organic members declared later, this density is a non-nullable int
        /// and always holds a value.
        /// </summary>
        public int OrganicTreeSupportTopDensity { get; set; }

        public int? OrganicTreeSupportTopDensityOver { get; set; }

        /// <summary>
        /// The wipe-tower speed base is nullable, unlike most speed bases, so it can be null
        /// alongside its companion.
        /// </summary>
        public int? WipeTowerPrintSpeed { get; set; }

        public int? WipeTowerPrintSpeedOver { get; set; }

        /// <summary>
        /// The calculation order is a bare int with no enum behind it and no range check.
        /// </summary>
        public int InsetXFCalcOrder { get; set; }

        public System.Nullable<int> InsetXFCalcOrderOver { get; set; }

        public bool MustGenerateFiberPerimeters { get; set; }

        public System.Nullable<bool> MustGenerateFiberPerimetersOver { get; set; }

        public bool EnableArcFitting { get; set; }

        public System.Nullable<bool> EnableArcFittingOver { get; set; }

        /// <summary>
        /// Spiral vase and arc fitting are independent flags. Setting one changes no other member,
        /// such as loop or inset counts.
        /// </summary>
        public bool IsSpiralVase { get; set; }

        public System.Nullable<bool> IsSpiralVaseOver { get; set; }

        /// <summary>
        /// The five priming-line values are independent doubles. Width and height may be zero or
        /// negative without complaint.
        /// </summary>
        public double PrimingLineLength { get; set; }

        public System.Nullable<double> PrimingLineLengthOver { get; set; }

        public double PrimingLineCenterPosX { get; set; }

        public System.Nullable<double> PrimingLineCenterPosXOver { get; set; }

        public double PrimingLineCenterPosY { get; set; }

        public System.Nullable<double> PrimingLineCenterPosYOver { get; set; }

        public double PrimingLineWidth { get; set; }

        public System.Nullable<double> PrimingLineWidthOver { get; set; }

        public double PrimingLineHeight { get; set; }

        public System.Nullable<double> PrimingLineHeightOver { get; set; }

        /// <summary>
        /// These two ratios sit beside the per-region extend-into-perimeter ratios, such as
        /// TopMostSkinInfillExtendIntoPerimeterRatio, and are not combined with them here.
        /// </summary>
        public double InfillExtendIntoPerimeterRatioPlasticSolid { get; set; }

        public System.Nullable<double> InfillExtendIntoPerimeterRatioPlasticSolidOver { get; set; }

        public double InfillExtendIntoPerimeterRatioPlasticCellular { get; set; }

        public System.Nullable<double> InfillExtendIntoPerimeterRatioPlasticCellularOver { get; set; }

        public double PlasticExtrusionCompensationRatio { get; set; }

        public System.Nullable<double> PlasticExtrusionCompensationRatioOver { get; set; }

        public double FiberExtrusionCompensationRatio { get; set; }

        public System.Nullable<double> FiberExtrusionCompensationRatioOver { get; set; }

        /// <summary>
        /// The twelve seam members, six for plastic and six for fiber, are all nullable and have no
        /// companion. Each Plastic member has a Fiber twin with the same type, and the type members
        /// are int? rather than enums.
        /// </summary>
        public bool? EnableAdjustSeamStartPositionPlastic { get; set; }

        public int? SeamStartPositionTypePlastic { get; set; }

        public double? SeamStartPositionOffsetPlastic { get; set; }

        public bool? EnableAdjustSeamDistributionPositionPlastic { get; set; }

        public int? SeamDistributionPositionTypePlastic { get; set; }

        public double? SeamDistributionPositionOffsetPlastic { get; set; }

        public bool? EnableAdjustSeamStartPositionFiber { get; set; }

        public int? SeamStartPositionTypeFiber { get; set; }

        public double? SeamStartPositionOffsetFiber { get; set; }

        public bool? EnableAdjustSeamDistributionPositionFiber { get; set; }

        public int? SeamDistributionPositionTypeFiber { get; set; }

        public double? SeamDistributionPositionOffsetFiber { get; set; }

        /// <summary>
        /// PrintMode is the one string here written with the ? annotation. Like the others, it can
        /// hold null, and no fixed set of values is enforced.
        /// </summary>
        public string? PrintMode { get; set; }

        /// <summary>
        /// The wipe speed percentage and the flag to use the current print speed are stored
        /// independently. Neither overrides the other in this record.
        /// </summary>
        public double WipeSpeedPercent { get; set; }

        public System.Nullable<double> WipeSpeedPercentOver { get; set; }

        public bool UseCurrentPrintSpeedForWipe { get; set; }

        public System.Nullable<bool> UseCurrentPrintSpeedForWipeOver { get; set; }

        /// <summary>
        /// These three cellular members have no companion, unlike the InfillPCellular settings
        /// declared near the top. The anchor length and its maximum are not kept in order.
        /// </summary>
        public int InfillPCellularMultiLineCount { get; set; }

        public double InfillPCellularAnchorLengthMM { get; set; }

        public double InfillPCellularAnchorMaximumLengthMM { get; set; }

        /// <summary>
        /// The lateral, octahedral and cuboidal settings are plain doubles with nullable
        /// companions. Angles are not wrapped, and the overlap percent is not clamped.
        /// </summary>
        public double InfillPLateralGridAngle1Degree { get; set; }

        public System.Nullable<double> InfillPLateralGridAngle1DegreeOver { get; set; }

        public double InfillPLateralGridAngle2Degree { get; set; }

        public System.Nullable<double> InfillPLateralGridAngle2DegreeOver { get; set; }

        public double InfillPLateralTrianglesSideAngleDegree { get; set; }

        public System.Nullable<double> InfillPLateralTrianglesSideAngleDegreeOver { get; set; }

        public double InfillPLateralHoneycombOverhangAngleDegree { get; set; }

        public System.Nullable<double> InfillPLateralHoneycombOverhangAngleDegreeOver { get; set; }

        public double InfillPOctahedralCellsSideAngleDegree { get; set; }

        public System.Nullable<double> InfillPOctahedralCellsSideAngleDegreeOver { get; set; }

        public double InfillPOctahedralCellsMinLayerOverlapPercent { get; set; }

        public System.Nullable<double> InfillPOctahedralCellsMinLayerOverlapPercentOver { get; set; }

        public double InfillPCuboidalCellsHeightRatio { get; set; }

        public System.Nullable<double> InfillPCuboidalCellsHeightRatioOver { get; set; }

        /// <summary>
        /// ProfileGroupId is nullable, so a profile may belong to no group.
        /// </summary>
        public System.Nullable<System.Guid> ProfileGroupId { get; set; }

        /// <summary>
        /// Layer and fan-speed pairs, one entry each. Their values are not checked by this
        /// record.
        /// </summary>
        public Aura.Models.Entities.LayersAndFanSpeedsModel[] LayersAndFanSpeedsArray { get; set; }

        /// <summary>
        /// The LayersAndFanSpeedsArray just above defaults to null, not an empty array. Under
        /// record-generated equality, arrays compare by reference, so two profiles with equal
        /// elements in separate arrays are unequal. A with-copy shares one array, so an element
        /// edited through either copy shows in both. ProfileEnable has no companion.
        /// </summary>
        public bool ProfileEnable { get; set; }

        /// <summary>
        /// This run of EWMM members has no companions and is stored beside the EWCoeff members
        /// declared earlier, such as Inset0EWCoeff. Nothing in the record derives one kind from the
        /// other, so each is set separately.
        /// </summary>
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
        /// These two angle steps have no companion, while BottomIntermediateSkinInfillAngleStep,
        /// declared later, does have one.
        /// </summary>
        public double TopIntermediateSkinInfillAngleStep { get; set; }

        public double BottomSkinInfillAngleStep { get; set; }

        /// <summary>
        /// The extended contact radius is not required to exceed the base radius. The two are
        /// separate doubles.
        /// </summary>
        public double NozzleContactRadius { get; set; }

        public System.Nullable<double> NozzleContactRadiusOver { get; set; }

        public double NozzleContactRadiusExtended { get; set; }

        public System.Nullable<double> NozzleContactRadiusExtendedOver { get; set; }

        /// <summary>
        /// Unlike the earlier skin groups, whose EWMM members have no companion, BottomMostSkin and
        /// BottomIntermediateSkin each carry an EWMM with a nullable companion.
        /// </summary>
        public Aura2.SettingsDB.Enums.SolidInfillType BottomMostSkinInfillPattern { get; set; }

        public System.Nullable<Aura2.SettingsDB.Enums.SolidInfillType> BottomMostSkinInfillPatternOver { get; set; }

        public double BottomMostSkinExtrusionMultP { get; set; }

        public System.Nullable<double> BottomMostSkinExtrusionMultPOver { get; set; }

        public double BottomMostSkinEWCoeff { get; set; }

        public System.Nullable<double> BottomMostSkinEWCoeffOver { get; set; }

        public double BottomMostSkinEWMM { get; set; }

        public System.Nullable<double> BottomMostSkinEWMMOver { get; set; }

        public int BottomMostSkinSpeed { get; set; }

        public System.Nullable<int> BottomMostSkinSpeedOver { get; set; }

        public double BottomMostSkinInfillAngle { get; set; }

        public System.Nullable<double> BottomMostSkinInfillAngleOver { get; set; }

        public double BottomMostSkinInfillExtendIntoPerimeterRatio { get; set; }

        public System.Nullable<double> BottomMostSkinInfillExtendIntoPerimeterRatioOver { get; set; }

        public Aura2.SettingsDB.Enums.SolidInfillType BottomIntermediateSkinInfillPattern { get; set; }

        public System.Nullable<Aura2.SettingsDB.Enums.SolidInfillType> BottomIntermediateSkinInfillPatternOver { get; set; }

        public double BottomIntermediateSkinExtrusionMultP { get; set; }

        public System.Nullable<double> BottomIntermediateSkinExtrusionMultPOver { get; set; }

        public double BottomIntermediateSkinEWCoeff { get; set; }

        public System.Nullable<double> BottomIntermediateSkinEWCoeffOver { get; set; }

        public double BottomIntermediateSkinEWMM { get; set; }

        public System.Nullable<double> BottomIntermediateSkinEWMMOver { get; set; }

        public int BottomIntermediateSkinSpeed { get; set; }

        public System.Nullable<int> BottomIntermediateSkinSpeedOver { get; set; }

        public double BottomIntermediateSkinInfillAngle { get; set; }

        public System.Nullable<double> BottomIntermediateSkinInfillAngleOver { get; set; }

        public double BottomIntermediateSkinInfillAngleStep { get; set; }

        public System.Nullable<double> BottomIntermediateSkinInfillAngleStepOver { get; set; }

        public double BottomIntermediateSkinInfillExtendIntoPerimeterRatio { get; set; }

        public System.Nullable<double> BottomIntermediateSkinInfillExtendIntoPerimeterRatioOver { get; set; }

        /// <summary>
        /// The bridge group mirrors the skin groups member for member, with pattern, multiplier,
        /// coefficient, EWMM, speed, angle and ratio, but is stored independently of them.
        /// </summary>
        public Aura2.SettingsDB.Enums.SolidInfillType BridgeInfillPattern { get; set; }

        public System.Nullable<Aura2.SettingsDB.Enums.SolidInfillType> BridgeInfillPatternOver { get; set; }

        public double BridgeExtrusionMultP { get; set; }

        public System.Nullable<double> BridgeExtrusionMultPOver { get; set; }

        public double BridgeEWCoeff { get; set; }

        public System.Nullable<double> BridgeEWCoeffOver { get; set; }

        public double BridgeEWMM { get; set; }

        public System.Nullable<double> BridgeEWMMOver { get; set; }

        public int BridgeSpeed { get; set; }

        public System.Nullable<int> BridgeSpeedOver { get; set; }

        public double BridgeInfillAngle { get; set; }

        public System.Nullable<double> BridgeInfillAngleOver { get; set; }

        public double BridgeInfillExtendIntoPerimeterRatio { get; set; }

        public System.Nullable<double> BridgeInfillExtendIntoPerimeterRatioOver { get; set; }

        public Aura2.SettingsDB.Enums.SolidInfillType OverhangInfillPattern { get; set; }

        public System.Nullable<Aura2.SettingsDB.Enums.SolidInfillType> OverhangInfillPatternOver { get; set; }

        public double OverhangExtrusionMultP { get; set; }

        public System.Nullable<double> OverhangExtrusionMultPOver { get; set; }

        public double OverhangEWCoeff { get; set; }

        public System.Nullable<double> OverhangEWCoeffOver { get; set; }

        public double OverhangEWMM { get; set; }

        public System.Nullable<double> OverhangEWMMOver { get; set; }

        /// <summary>
        /// OverhangSpeed and the five Percent speeds are separate ints. No ordering is enforced, so
        /// Percent50OverhangSpeed may exceed Percent25OverhangSpeed.
        /// </summary>
        public int OverhangSpeed { get; set; }

        public System.Nullable<int> OverhangSpeedOver { get; set; }

        public int Percent10OverhangSpeed { get; set; }

        public System.Nullable<int> Percent10OverhangSpeedOver { get; set; }

        public int Percent25OverhangSpeed { get; set; }

        public System.Nullable<int> Percent25OverhangSpeedOver { get; set; }

        public int Percent50OverhangSpeed { get; set; }

        public System.Nullable<int> Percent50OverhangSpeedOver { get; set; }

        public int Percent75OverhangSpeed { get; set; }

        public System.Nullable<int> Percent75OverhangSpeedOver { get; set; }

        public int Percent100OverhangSpeed { get; set; }

        public System.Nullable<int> Percent100OverhangSpeedOver { get; set; }

        /// <summary>
        /// The slowdown flags do not clear their related values when false. For example,
        /// WallSpeedSmoothingCoefficient keeps its value while EnableWallSpeedSmoothing is off.
        /// </summary>
        public bool EnableSlowDownAtOverhang { get; set; }

        public System.Nullable<bool> EnableSlowDownAtOverhangOver { get; set; }

        public bool EnableSlowDownAtPredictedWallCurl { get; set; }

        public System.Nullable<bool> EnableSlowDownAtPredictedWallCurlOver { get; set; }

        public bool EnableWallSpeedSmoothing { get; set; }

        public System.Nullable<bool> EnableWallSpeedSmoothingOver { get; set; }

        public double WallSpeedSmoothingCoefficient { get; set; }

        public System.Nullable<double> WallSpeedSmoothingCoefficientOver { get; set; }

        public bool EnableSlowDownAtShortPrintTimeLayer { get; set; }

        public System.Nullable<bool> EnableSlowDownAtShortPrintTimeLayerOver { get; set; }

        /// <summary>
        /// This minimum speed is a double, while most speeds in the record are ints.
        /// </summary>
        public double MinPrintSpeedForSlowDownAtShortPrintTimeLayer { get; set; }

        public System.Nullable<double> MinPrintSpeedForSlowDownAtShortPrintTimeLayerOver { get; set; }

        public bool EnableHeightSlowdown { get; set; }

        public System.Nullable<bool> EnableHeightSlowdownOver { get; set; }

        /// <summary>
        /// Start and end heights and speeds are four independent doubles. Nothing checks that
        /// SlowdownStartHeight is below SlowdownEndHeight, so 10 and 5 are stored as given.
        /// </summary>
        public double SlowdownStartHeight { get; set; }

        public System.Nullable<double> SlowdownStartHeightOver { get; set; }

        public double SlowdownStartSpeed { get; set; }

        public System.Nullable<double> SlowdownStartSpeedOver { get; set; }

        public double SlowdownEndHeight { get; set; }

        public System.Nullable<double> SlowdownEndHeightOver { get; set; }

        public double SlowdownEndSpeed { get; set; }

        public System.Nullable<double> SlowdownEndSpeedOver { get; set; }

        public double OverhangInfillAngle { get; set; }

        public System.Nullable<double> OverhangInfillAngleOver { get; set; }

        public double OverhangInfillExtendIntoPerimeterRatio { get; set; }

        public System.Nullable<double> OverhangInfillExtendIntoPerimeterRatioOver { get; set; }

        /// <summary>
        /// The ReplaceFiberPlasticSolid group has its own angle step with a companion, unlike the
        /// TopMostSkin group, and it copies nothing from the other solid-infill groups.
        /// </summary>
        public Aura2.SettingsDB.Enums.SolidInfillType ReplaceFiberPlasticSolidInfillPattern { get; set; }

        public System.Nullable<Aura2.SettingsDB.Enums.SolidInfillType> ReplaceFiberPlasticSolidInfillPatternOver { get; set; }

        public double ReplaceFiberPlasticSolidExtrusionMultP { get; set; }

        public System.Nullable<double> ReplaceFiberPlasticSolidExtrusionMultPOver { get; set; }

        public double ReplaceFiberPlasticSolidEWCoeff { get; set; }

        public System.Nullable<double> ReplaceFiberPlasticSolidEWCoeffOver { get; set; }

        public double ReplaceFiberPlasticSolidEWMM { get; set; }

        public System.Nullable<double> ReplaceFiberPlasticSolidEWMMOver { get; set; }

        public int ReplaceFiberPlasticSolidSpeed { get; set; }

        public System.Nullable<int> ReplaceFiberPlasticSolidSpeedOver { get; set; }

        public double ReplaceFiberPlasticSolidInfillAngle { get; set; }

        public System.Nullable<double> ReplaceFiberPlasticSolidInfillAngleOver { get; set; }

        public double ReplaceFiberPlasticSolidInfillAngleStep { get; set; }

        public System.Nullable<double> ReplaceFiberPlasticSolidInfillAngleStepOver { get; set; }

        public double ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatio { get; set; }

        public System.Nullable<double> ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatioOver { get; set; }

        /// <summary>
        /// Both flags have no companion, so each always holds a plain true or false.
        /// </summary>
        public bool TopUseMicroInfill { get; set; }

        public bool PutFiberSeamOnLongestEdgeEnd { get; set; }

        /// <summary>
        /// GapFillEnabled does not reset the gap-fill ratio, tolerance, length or speed that follow
        /// it.
        /// </summary>
        public bool GapFillEnabled { get; set; }

        public System.Nullable<bool> GapFillEnabledOver { get; set; }

        public double GapFillFlowRatio { get; set; }

        public System.Nullable<double> GapFillFlowRatioOver { get; set; }

        public double GapFillWidthTransitionTolerance { get; set; }

        public System.Nullable<double> GapFillWidthTransitionToleranceOver { get; set; }

        public double GapFillMinLength { get; set; }

        public System.Nullable<double> GapFillMinLengthOver { get; set; }

        public int GapFillSpeed { get; set; }

        public System.Nullable<int> GapFillSpeedOver { get; set; }

        public double WallTransitioningThresholdAngle { get; set; }

        public System.Nullable<double> WallTransitioningThresholdAngleOver { get; set; }

        public double WallTransitioningFilterMargin { get; set; }

        public System.Nullable<double> WallTransitioningFilterMarginOver { get; set; }

        public double WallTransitionLength { get; set; }

        public System.Nullable<double> WallTransitionLengthOver { get; set; }

        /// <summary>
        /// The distribution count is an int, and the wall widths and feature size are unconstrained
        /// doubles. Zero and negatives are stored.
        /// </summary>
        public int WallDistributionCount { get; set; }

        public System.Nullable<int> WallDistributionCountOver { get; set; }

        public double MinimumWallWidth { get; set; }

        public System.Nullable<double> MinimumWallWidthOver { get; set; }

        public double MinimumFeatureSize { get; set; }

        public System.Nullable<double> MinimumFeatureSizeOver { get; set; }

        /// <summary>
        /// The classic-generator flag does not change any transition or width value in this record.
        /// </summary>
        public bool UseClassicWallGenerator { get; set; }

        public System.Nullable<bool> UseClassicWallGeneratorOver { get; set; }

        /// <summary>
        /// These fiber and plastic FL members have no companions. FiberFLThicknessMM is separate
        /// from FLThickness, and FiberFLSpeedCoeff is a double, while FLSpeed is an int.
        /// </summary>
        public double PlasticFLEWMM { get; set; }

        public double InfillFCellularEWMM { get; set; }

        public double InsetXFEWMM { get; set; }

        public double FiberFLExtrusionMultP { get; set; }

        public double FiberFLEWMM { get; set; }

        public double FiberFLThicknessMM { get; set; }

        public double FiberFLSpeedCoeff { get; set; }

        public int SupportType { get; set; }

        /// <summary>
        /// Unlike most companions, SupportTypeOver is a plain int. It always holds a value, 0 on a
        /// new instance, so it cannot express absence the way the nullable companions do.
        /// </summary>
        public int SupportTypeOver { get; set; }

        /// <summary>
        /// CurrentSupportType is a nullable int kept apart from SupportType above, and nothing
        /// synchronises the two.
        /// </summary>
        public int? CurrentSupportType { get; set; }

        public int? CurrentSupportTypeOver { get; set; }

        public int? CurrentNormalSupportStyle { get; set; }

        public int? CurrentNormalSupportStyleOver { get; set; }

        /// <summary>
        /// The classic mode and body infill type are int? values rather than enums, so any integer
        /// or null is accepted.
        /// </summary>
        public int? ClassicSupportMode { get; set; }

        public int? ClassicSupportModeOver { get; set; }

        public int? ClassicSupportBodyInfillType { get; set; }

        public int? ClassicSupportBodyInfillTypeOver { get; set; }

        /// <summary>
        /// SupportBasePatternSpacing and ClassicSupportBasePatternSpacing are distinct nullable
        /// fields, and neither falls back to the other here.
        /// </summary>
        public double? SupportBasePatternSpacing { get; set; }

        public System.Nullable<double> SupportBasePatternSpacingOver { get; set; }

        public double? ClassicSupportBasePatternSpacing { get; set; }

        public System.Nullable<double> ClassicSupportBasePatternSpacingOver { get; set; }

        public double? TreeSupportTopInterfaceSpacing { get; set; }

        public System.Nullable<double> TreeSupportTopInterfaceSpacingOver { get; set; }

        public double? TreeSupportBottomInterfaceSpacing { get; set; }

        public System.Nullable<double> TreeSupportBottomInterfaceSpacingOver { get; set; }

        /// <summary>
        /// The classic interface infill type is an int?, while the tree counterpart,
        /// TreeInterfaceSupportInfillType, is enum-typed. Moving a value between them needs a cast.
        /// </summary>
        public int? ClassicInterfaceSupportInfillType { get; set; }

        public int? ClassicInterfaceSupportInfillTypeOver { get; set; }

        public double? ClassicSupportTopInterfaceSpacing { get; set; }

        public System.Nullable<double> ClassicSupportTopInterfaceSpacingOver { get; set; }

        public double? ClassicSupportBottomInterfaceSpacing { get; set; }

        public System.Nullable<double> ClassicSupportBottomInterfaceSpacingOver { get; set; }

        public double? ClassicSupportInterfaceFillAngle { get; set; }

        public System.Nullable<double> ClassicSupportInterfaceFillAngleOver { get; set; }

        public double? ClassicSupportInterfaceFillAngleStep { get; set; }

        public System.Nullable<double> ClassicSupportInterfaceFillAngleStepOver { get; set; }

        /// <summary>
        /// This threshold angle, TreeSupportThresholdAngle and HybridSupportThresholdAngleDegree
        /// are three separate int? members with no shared value.
        /// </summary>
        public int? SupportThresholdAngleDegree { get; set; }

        public int? SupportThresholdAngleDegreeOver { get; set; }

        public double? ClassicSupportTopZDistance { get; set; }

        public System.Nullable<double> ClassicSupportTopZDistanceOver { get; set; }

        public double? ClassicSupportBottomZDistance { get; set; }

        public System.Nullable<double> ClassicSupportBottomZDistanceOver { get; set; }

        /// <summary>
        /// The classic layer-height flag and its min and max are all nullable and unordered. A
        /// minimum of 0.3 with a maximum of 0.1 is kept.
        /// </summary>
        public bool? ClassicSupportUseIndependentLayerHeight { get; set; }

        public System.Nullable<bool> ClassicSupportUseIndependentLayerHeightOver { get; set; }

        public double? ClassicSupportMinLayerHeight { get; set; }

        public System.Nullable<double> ClassicSupportMinLayerHeightOver { get; set; }

        public double? ClassicSupportMaxLayerHeight { get; set; }

        public System.Nullable<double> ClassicSupportMaxLayerHeightOver { get; set; }

        public bool? ClassicSupportRemoveSmallOverhang { get; set; }

        public System.Nullable<bool> ClassicSupportRemoveSmallOverhangOver { get; set; }

        public int? ClassicSupportWallCount { get; set; }

        public int? ClassicSupportWallCountOver { get; set; }

        /// <summary>
        /// Every Hybrid base in this block is nullable. An absent hybrid value stays null, and the
        /// record does not fall back to the matching tree or classic member.
        /// </summary>
        public int? HybridSupportMode { get; set; }

        public int? HybridSupportModeOver { get; set; }

        public bool? HybridSupportOnBuildPlateOnly { get; set; }

        public System.Nullable<bool> HybridSupportOnBuildPlateOnlyOver { get; set; }

        public int? HybridSupportThresholdAngleDegree { get; set; }

        public int? HybridSupportThresholdAngleDegreeOver { get; set; }

        public bool? HybridSupportCriticalRegionsOnly { get; set; }

        public System.Nullable<bool> HybridSupportCriticalRegionsOnlyOver { get; set; }

        public bool? HybridSupportRemoveSmallOverhangs { get; set; }

        public System.Nullable<bool> HybridSupportRemoveSmallOverhangsOver { get; set; }

        public double? HybridSupportExpansion { get; set; }

        public System.Nullable<double> HybridSupportExpansionOver { get; set; }

        public double? HybridSupportXYDistance { get; set; }

        public System.Nullable<double> HybridSupportXYDistanceOver { get; set; }

        public double? HybridSupportTopZDistance { get; set; }

        public System.Nullable<double> HybridSupportTopZDistanceOver { get; set; }

        public double? HybridSupportBottomZDistance { get; set; }

        public System.Nullable<double> HybridSupportBottomZDistanceOver { get; set; }

        public bool? HybridSupportUseIndependentLayerHeight { get; set; }

        public System.Nullable<bool> HybridSupportUseIndependentLayerHeightOver { get; set; }

        public double? HybridSupportMinLayerHeight { get; set; }

        public System.Nullable<double> HybridSupportMinLayerHeightOver { get; set; }

        public double? HybridSupportMaxLayerHeight { get; set; }

        public System.Nullable<double> HybridSupportMaxLayerHeightOver { get; set; }

        /// <summary>
        /// The hybrid interface flags and layer counts are independent nullables, so a count can be
        /// set while its flag is null or false.
        /// </summary>
        public bool? HybridSupportGenerateTopInterface { get; set; }

        public System.Nullable<bool> HybridSupportGenerateTopInterfaceOver { get; set; }

        public int? HybridSupportTopInterfaceLayerCount { get; set; }

        public System.Nullable<int> HybridSupportTopInterfaceLayerCountOver { get; set; }

        public bool? HybridSupportGenerateBottomInterface { get; set; }

        public System.Nullable<bool> HybridSupportGenerateBottomInterfaceOver { get; set; }

        public int? HybridSupportBottomInterfaceLayerCount { get; set; }

        public System.Nullable<int> HybridSupportBottomInterfaceLayerCountOver { get; set; }

        public double? HybridTreeSupportBranchDistance { get; set; }

        public System.Nullable<double> HybridTreeSupportBranchDistanceOver { get; set; }

        public double? HybridTreeSupportBranchDiameter { get; set; }

        public System.Nullable<double> HybridTreeSupportBranchDiameterOver { get; set; }

        public double? HybridTreeSupportBranchAngle { get; set; }

        public System.Nullable<double> HybridTreeSupportBranchAngleOver { get; set; }

        public double? HybridTreeSupportBranchDiameterAngle { get; set; }

        public System.Nullable<double> HybridTreeSupportBranchDiameterAngleOver { get; set; }

        public int? HybridTreeSupportBodyInfillType { get; set; }

        public int? HybridTreeSupportBodyInfillTypeOver { get; set; }

        public int? HybridTreeSupportBodyFillDensity { get; set; }

        public int? HybridTreeSupportBodyFillDensityOver { get; set; }

        public double? HybridTreeSupportBodyFillAngle { get; set; }

        public System.Nullable<double> HybridTreeSupportBodyFillAngleOver { get; set; }

        public double? HybridTreeSupportBodyFillAngleStep { get; set; }

        public System.Nullable<double> HybridTreeSupportBodyFillAngleStepOver { get; set; }

        public int? HybridTreeSupportWallCount { get; set; }

        public int? HybridTreeSupportWallCountOver { get; set; }

        public int? HybridClassicSupportBodyInfillType { get; set; }

        public int? HybridClassicSupportBodyInfillTypeOver { get; set; }

        public double? HybridClassicSupportBasePatternSpacing { get; set; }

        public System.Nullable<double> HybridClassicSupportBasePatternSpacingOver { get; set; }

        public double? HybridClassicSupportBaseFillAngle { get; set; }

        public System.Nullable<double> HybridClassicSupportBaseFillAngleOver { get; set; }

        public int? HybridClassicSupportWallCount { get; set; }

        public int? HybridClassicSupportWallCountOver { get; set; }

        public int? HybridTreeInterfaceSupportInfillType { get; set; }

        public int? HybridTreeInterfaceSupportInfillTypeOver { get; set; }

        public double? HybridTreeSupportInterfaceFillAngle { get; set; }

        public System.Nullable<double> HybridTreeSupportInterfaceFillAngleOver { get; set; }

        public double? HybridTreeSupportInterfaceFillAngleStep { get; set; }

        public System.Nullable<double> HybridTreeSupportInterfaceFillAngleStepOver { get; set; }

        public double? HybridTreeSupportTopInterfaceSpacing { get; set; }

        public System.Nullable<double> HybridTreeSupportTopInterfaceSpacingOver { get; set; }

        public double? HybridTreeSupportBottomInterfaceSpacing { get; set; }

        public System.Nullable<double> HybridTreeSupportBottomInterfaceSpacingOver { get; set; }

        public int? HybridClassicInterfaceSupportInfillType { get; set; }

        public int? HybridClassicInterfaceSupportInfillTypeOver { get; set; }

        public double? HybridClassicSupportTopInterfaceSpacing { get; set; }

        public System.Nullable<double> HybridClassicSupportTopInterfaceSpacingOver { get; set; }

        public double? HybridClassicSupportBottomInterfaceSpacing { get; set; }

        public System.Nullable<double> HybridClassicSupportBottomInterfaceSpacingOver { get; set; }

        /// <summary>
        /// The hybrid auto-brim flags and widths mirror the tree and classic brim members but are
        /// separate nullable fields.
        /// </summary>
        public bool? HybridTreeSupportAutoBrim { get; set; }

        public System.Nullable<bool> HybridTreeSupportAutoBrimOver { get; set; }

        public double? HybridTreeSupportBrimWidth { get; set; }

        public System.Nullable<double> HybridTreeSupportBrimWidthOver { get; set; }

        public bool? HybridClassicSupportAutoBrim { get; set; }

        public System.Nullable<bool> HybridClassicSupportAutoBrimOver { get; set; }

        public double? HybridClassicSupportBrimWidth { get; set; }

        public System.Nullable<double> HybridClassicSupportBrimWidthOver { get; set; }

        /// <summary>
        /// All organic bases from here onward are nullable, unlike the non-nullable organic branch
        /// and density members declared earlier. Both kinds can coexist with unrelated values.
        /// </summary>
        public int? OrganicTreeSupportBodyInfillType { get; set; }

        public int? OrganicTreeSupportBodyInfillTypeOver { get; set; }

        public int? OrganicTreeSupportBodyFillDensity { get; set; }

        public int? OrganicTreeSupportBodyFillDensityOver { get; set; }

        public double? OrganicTreeSupportBodyFillAngle { get; set; }

        public System.Nullable<double> OrganicTreeSupportBodyFillAngleOver { get; set; }

        public double? OrganicTreeSupportBodyFillAngleStep { get; set; }

        public System.Nullable<double> OrganicTreeSupportBodyFillAngleStepOver { get; set; }

        public int? OrganicTreeSupportMode { get; set; }

        public int? OrganicTreeSupportModeOver { get; set; }

        public double? OrganicTreeSupportExpansion { get; set; }

        public System.Nullable<double> OrganicTreeSupportExpansionOver { get; set; }

        public bool? OrganicTreeSupportAutoBrim { get; set; }

        public System.Nullable<bool> OrganicTreeSupportAutoBrimOver { get; set; }

        public double? OrganicTreeSupportBrimWidth { get; set; }

        public System.Nullable<double> OrganicTreeSupportBrimWidthOver { get; set; }

        public double? OrganicTreeSupportInterfaceFillAngle { get; set; }

        public System.Nullable<double> OrganicTreeSupportInterfaceFillAngleOver { get; set; }

        public double? OrganicTreeSupportInterfaceFillAngleStep { get; set; }

        public System.Nullable<double> OrganicTreeSupportInterfaceFillAngleStepOver { get; set; }

        public double? OrganicTreeSupportBranchDiameterAngle { get; set; }

        public System.Nullable<double> OrganicTreeSupportBranchDiameterAngleOver { get; set; }

        public int? OrganicTreeSupportWallCount { get; set; }

        public int? OrganicTreeSupportWallCountOver { get; set; }

        public double? OrganicTreeSupportXYDistance { get; set; }

        public System.Nullable<double> OrganicTreeSupportXYDistanceOver { get; set; }

        public double? OrganicTreeSupportTopZDistance { get; set; }

        public System.Nullable<double> OrganicTreeSupportTopZDistanceOver { get; set; }

        public double? OrganicTreeSupportBottomZDistance { get; set; }

        public System.Nullable<double> OrganicTreeSupportBottomZDistanceOver { get; set; }

        public int? OrganicTreeInterfaceSupportInfillType { get; set; }

        public int? OrganicTreeInterfaceSupportInfillTypeOver { get; set; }

        public double? OrganicTreeSupportTopInterfaceSpacing { get; set; }

        public System.Nullable<double> OrganicTreeSupportTopInterfaceSpacingOver { get; set; }

        public double? OrganicTreeSupportBottomInterfaceSpacing { get; set; }

        public System.Nullable<double> OrganicTreeSupportBottomInterfaceSpacingOver { get; set; }

        /// <summary>
        /// The organic interface layer counts are int?, so a null count is distinct from 0.
        /// </summary>
        public int? OrganicTreeSupportTopInterfaceLayerCount { get; set; }

        public System.Nullable<int> OrganicTreeSupportTopInterfaceLayerCountOver { get; set; }

        public int? OrganicTreeSupportBottomInterfaceLayerCount { get; set; }

        public System.Nullable<int> OrganicTreeSupportBottomInterfaceLayerCountOver { get; set; }

        /// <summary>
        /// The first-layer gap is a nullable double and, like the other support members, has no
        /// range check.
        /// </summary>
        public double? SupportObjectFirstLayerGap { get; set; }

        public System.Nullable<double> SupportObjectFirstLayerGapOver { get; set; }

        /// <summary>
        /// SupportFillAngle is an int, while InterfaceSupportFillAngle below is a double. A value
        /// of 22.5 fits only the latter.
        /// </summary>
        public int SupportFillAngle { get; set; }

        public System.Nullable<int> SupportFillAngleOver { get; set; }

        /// <summary>
        /// These generic support distances and spacings are non-nullable doubles kept apart from
        /// their Classic, Tree, Hybrid and Organic counterparts. Nothing copies between them.
        /// </summary>
        public double SupportXYDistance { get; set; }

        public System.Nullable<double> SupportXYDistanceOver { get; set; }

        public double SupportExpansion { get; set; }

        public System.Nullable<double> SupportExpansionOver { get; set; }

        public double SupportTopZDistance { get; set; }

        public System.Nullable<double> SupportTopZDistanceOver { get; set; }

        public double SupportBottomZDistance { get; set; }

        public System.Nullable<double> SupportBottomZDistanceOver { get; set; }

        public double SupportTopInterfaceSpacing { get; set; }

        public System.Nullable<double> SupportTopInterfaceSpacingOver { get; set; }

        public double SupportBottomInterfaceSpacing { get; set; }

        public System.Nullable<double> SupportBottomInterfaceSpacingOver { get; set; }

        public int SupportInterfaceFillType { get; set; }

        /// <summary>
        /// Like SupportTypeOver, this companion is a plain int. It always holds a value, 0 on a new
        /// instance, and cannot be null.
        /// </summary>
        public int SupportInterfaceFillTypeOver { get; set; }

        /// <summary>
        /// The interface fill angle and its step are the last pair in the record. Like every other
        /// angle here, they are not wrapped or range-checked.
        /// </summary>
        public double InterfaceSupportFillAngle { get; set; }

        public System.Nullable<double> InterfaceSupportFillAngleOver { get; set; }

        public double InterfaceSupportFillAngleStep { get; set; }

        public System.Nullable<double> InterfaceSupportFillAngleStepOver { get; set; }

        #endregion Mutable writable Properties
    }
}
