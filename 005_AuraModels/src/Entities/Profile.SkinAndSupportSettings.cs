/*
 * Holds the skin, bridge, overhang, fiber-replacement solid fill and support settings of a Profile
 * as plain auto-properties; the getters and setters here only store and return values. Most
 * settings come in pairs: a non-nullable value and a nullable member ending in Over, which can
 * hold null as a "no value" state that the non-nullable one cannot. The pairing is only a naming
 * pattern, and no code here copies or resolves one member into the other. Members marked NotMapped
 * are excluded from the database mapping, so they keep values only on the in-memory object. Every
 * property is virtual, so derived types or framework proxies can override it.
 */
using System.Text.Json;
using Aura;
using System.Text.Json.Serialization;
using Aura2.SettingsDB.Enums;
using System.ComponentModel.DataAnnotations.Schema;
using Aura2.Aura.Models.Enums;

namespace Aura.Models.Entities
{
    public partial class Profile : ISetting
    {


        #region Infill 相关


        /// <summary>
        /// Enum-typed, so until it is assigned it holds the enum's zero value rather than a "no
        /// choice" state; in this pair, only the nullable partner below can express absence.
        /// </summary>
        public virtual SolidInfillType BottomIntermediateSkinInfillPattern { get; set; }
        public virtual SolidInfillType? BottomIntermediateSkinInfillPatternOver { get; set; }
        public virtual double BottomIntermediateSkinExtrusionMultP { get; set; }
        public virtual double? BottomIntermediateSkinExtrusionMultPOver { get; set; }
        public virtual double BottomIntermediateSkinEWCoeff { get; set; }

        /// <summary>
        /// Unlike the width coefficient, the MM-suffixed width exists here only in nullable form,
        /// so null is its only unset state and it has no non-nullable partner among these members.
        /// </summary>
        public virtual double? BottomIntermediateSkinEWCoeffOver { get; set; }
        public virtual double? BottomIntermediateSkinEWMMOver { get; set; }
        /// <summary>
        /// Speed is an int while the multiplier and width values are doubles, so fractional speeds
        /// cannot be stored; an explicit cast from a double truncates, turning 42.7 into 42.
        /// </summary>
        public virtual int BottomIntermediateSkinSpeed { get; set; }
        public virtual int? BottomIntermediateSkinSpeedOver { get; set; }
        public virtual double BottomIntermediateSkinInfillAngle { get; set; }
        public virtual double? BottomIntermediateSkinInfillAngleOver { get; set; }
        /// <summary>
        /// The angle step has only a nullable form. Like the angle above, it is a plain double that
        /// is stored exactly as assigned, so a value such as 450 is kept as 450 with no wrapping or
        /// clamping.
        /// </summary>
        public virtual double? BottomIntermediateSkinInfillAngleStepOver { get; set; }
        /// <summary>
        /// The bridge members repeat the bottom-intermediate skin set except for the angle step,
        /// which this group lacks, so code that walks these groups by name cannot assume every
        /// group has a step.
        /// </summary>
        public virtual SolidInfillType BridgeInfillPattern { get; set; }
        public virtual SolidInfillType? BridgeInfillPatternOver { get; set; }
        public virtual double BridgeExtrusionMultP { get; set; }
        public virtual double? BridgeExtrusionMultPOver { get; set; }
        public virtual double BridgeEWCoeff { get; set; }
        public virtual double? BridgeEWCoeffOver { get; set; }
        public virtual double? BridgeEWMMOver { get; set; }
        public virtual int BridgeSpeed { get; set; }
        public virtual int? BridgeSpeedOver { get; set; }
        public virtual double BridgeInfillAngle { get; set; }
        public virtual double? BridgeInfillAngleOver { get; set; }
        /// <summary>
        /// Overhang members have the same shape as the bridge group, but the overhang infill angle
        /// comes later, after the slowdown and smoothing switches, so a new member of this group
        /// may belong in either place.
        /// </summary>
        public virtual SolidInfillType OverhangInfillPattern { get; set; }
        public virtual SolidInfillType? OverhangInfillPatternOver { get; set; }
        public virtual double OverhangExtrusionMultP { get; set; }
        public virtual double? OverhangExtrusionMultPOver { get; set; }
        public virtual double OverhangEWCoeff { get; set; }
        public virtual double? OverhangEWCoeffOver { get; set; }
        public virtual double? OverhangEWMMOver { get; set; }
        public virtual int OverhangSpeed { get; set; }
        public virtual int? OverhangSpeedOver { get; set; }
        /// <summary>
        /// Five tiered overhang speeds, each an int with its own nullable partner. The properties
        /// enforce no order between tiers, so a Percent10 value larger than the Percent100 value is
        /// stored without complaint.
        /// </summary>
        public virtual int Percent10OverhangSpeed { get; set; }
        public virtual int? Percent10OverhangSpeedOver { get; set; }
        public virtual int Percent25OverhangSpeed { get; set; }
        public virtual int? Percent25OverhangSpeedOver { get; set; }
        public virtual int Percent50OverhangSpeed { get; set; }
        public virtual int? Percent50OverhangSpeedOver { get; set; }
        public virtual int Percent75OverhangSpeed { get; set; }
        public virtual int? Percent75OverhangSpeedOver { get; set; }
        public virtual int Percent100OverhangSpeed { get; set; }
        public virtual int? Percent100OverhangSpeedOver { get; set; }

        /// <summary>
        /// These switch pairs pair a bool, which defaults to false, with a bool?, whose null is a
        /// third state distinct from an explicit false.
        /// </summary>
        public virtual bool EnableSlowDownAtOverhang { get; set; }
        public virtual bool? EnableSlowDownAtOverhangOver { get; set; }
        public virtual bool EnableSlowDownAtPredictedWallCurl { get; set; }
        public virtual bool? EnableSlowDownAtPredictedWallCurlOver { get; set; }

        public virtual bool EnableWallSpeedSmoothing { get; set; }
        public virtual bool? EnableWallSpeedSmoothingOver { get; set; }
        /// <summary>
        /// The smoothing coefficient is an unbounded double, so zero or negative values are
        /// accepted as they are.
        /// </summary>
        public virtual double WallSpeedSmoothingCoefficient { get; set; }
        public virtual double? WallSpeedSmoothingCoefficientOver { get; set; }

        /// <summary>
        /// The height slowdown block is excluded from the database mapping, so it is neither stored
        /// in nor loaded from the entity's table; after a load these members hold false, 0 or null
        /// unless other code assigns them.
        /// </summary>
        [NotMapped]
        public virtual bool EnableHeightSlowdown { get; set; }
        [NotMapped]
        public virtual bool? EnableHeightSlowdownOver { get; set; }
        [NotMapped]
        public virtual double SlowdownStartHeight { get; set; }
        [NotMapped]
        public virtual double? SlowdownStartHeightOver { get; set; }
        /// <summary>
        /// Start speed, end height and end speed exist only as nullable members, so a start height
        /// of 0 and a null end height are two different states.
        /// </summary>
        [NotMapped]
        public virtual double? SlowdownStartSpeedOver { get; set; }

        [NotMapped]
        public virtual double? SlowdownEndHeightOver { get; set; }
        [NotMapped]
        public virtual double? SlowdownEndSpeedOver { get; set; }

        public virtual double OverhangInfillAngle { get; set; }
        public virtual double? OverhangInfillAngleOver { get; set; }

        /// <summary>
        /// Fiber-replacement solid fill has the same member shape as the bottom-intermediate skin
        /// group, including the nullable angle step.
        /// </summary>
        public virtual SolidInfillType ReplaceFiberPlasticSolidInfillPattern { get; set; }
        public virtual SolidInfillType? ReplaceFiberPlasticSolidInfillPatternOver { get; set; }
        public virtual double ReplaceFiberPlasticSolidExtrusionMultP { get; set; }
        public virtual double? ReplaceFiberPlasticSolidExtrusionMultPOver { get; set; }
        public virtual double ReplaceFiberPlasticSolidEWCoeff { get; set; }
        public virtual double? ReplaceFiberPlasticSolidEWCoeffOver { get; set; }
        public virtual double? ReplaceFiberPlasticSolidEWMMOver { get; set; }
        public virtual int ReplaceFiberPlasticSolidSpeed { get; set; }
        public virtual int? ReplaceFiberPlasticSolidSpeedOver { get; set; }
        public virtual double ReplaceFiberPlasticSolidInfillAngle { get; set; }
        public virtual double? ReplaceFiberPlasticSolidInfillAngleOver { get; set; }
        public virtual double? ReplaceFiberPlasticSolidInfillAngleStepOver { get; set; }
        /// <summary>
        /// These two switches have no nullable partner, so they cannot carry an unset state: false
        /// is both the default and the explicit off value.
        /// </summary>
        public virtual bool TopUseMicroInfill { get; set; }
        public virtual bool PutFiberSeamOnLongestEdgeEnd { get; set; }

        #endregion


        #region 支撑相关

        /// <summary>
        /// The support region follows the same value-plus-nullable pattern. None of these
        /// properties check ranges, so densities, counts and distances can hold negative numbers.
        /// </summary>
        public virtual bool GenerateSupport { get; set; }
        public virtual bool? GenerateSupportOver { get; set; }
        public virtual double SupportExtrusionMultP { get; set; }
        public virtual double? SupportExtrusionMultPOver { get; set; }
        public virtual double SupportEWCoeff { get; set; }
        public virtual double? SupportEWCoeffOver { get; set; }
        /// <summary>
        /// SupportFillType is enum-typed, but the tree and classic body infill types further down
        /// are plain ints, so moving a value between them needs an explicit cast, and an int
        /// accepts any value whether an enum defines it or not.
        /// </summary>
        public virtual SupportInfillType SupportFillType { get; set; }
        public virtual SupportInfillType? SupportFillTypeOver { get; set; }
        /// <summary>
        /// SupportFillDensity is a double while TreeSupportBodyFillDensity is an int, so copying
        /// 15.5 from here into the tree density needs a cast, which yields 15.
        /// </summary>
        public virtual double SupportFillDensity { get; set; }
        public virtual double? SupportFillDensityOver { get; set; }
        public virtual double ClassicSupportBaseFillAngle { get; set; }
        public virtual double? ClassicSupportBaseFillAngleOver { get; set; }
        public virtual int SupportShellLoopsCount { get; set; }
        public virtual int? SupportShellLoopsCountOver { get; set; }
        public virtual int SupportSpeed { get; set; }
        public virtual int? SupportSpeedOver { get; set; }
        public virtual bool SupportDoAirgaps { get; set; }
        public virtual bool? SupportDoAirgapsOver { get; set; }
        /// <summary>
        /// The top air gap is an int and the bottom air gap is a double, so only the bottom gap can
        /// hold a fraction such as 0.2.
        /// </summary>
        public virtual int SupportAirGapTop { get; set; }
        public virtual int? SupportAirGapTopOver { get; set; }
        public virtual double SupportAirGapBottom { get; set; }
        public virtual double? SupportAirGapBottomOver { get; set; }
        public virtual double ClassicSupportXYDistance { get; set; }
        public virtual double? ClassicSupportXYDistanceOver { get; set; }
        public virtual double ClassicSupportExpansion { get; set; }
        public virtual double? ClassicSupportExpansionOver { get; set; }
        public virtual double TreeSupportExpansion { get; set; }
        public virtual double? TreeSupportExpansionOver { get; set; }
        public virtual double SelfSupportDistanceCoeff { get; set; }
        public virtual double? SelfSupportDistanceCoeffOver { get; set; }
        public virtual bool GenerateInternalSupport { get; set; }
        public virtual bool? GenerateInternalSupportOver { get; set; }
        /// <summary>
        /// Wipe tower positions and sizes are doubles and loop counts are ints; the properties keep
        /// no relation between position and size.
        /// </summary>
        public virtual bool GenerateWipeTower { get; set; }
        public virtual bool? GenerateWipeTowerOver { get; set; }
        public virtual double WipeTowerPosX { get; set; }
        public virtual double? WipeTowerPosXOver { get; set; }
        public virtual double WipeTowerPosY { get; set; }
        public virtual double? WipeTowerPosYOver { get; set; }
        public virtual double WipeTowerWidth { get; set; }
        public virtual double? WipeTowerWidthOver { get; set; }
        public virtual double WipeTowerLength { get; set; }
        public virtual double? WipeTowerLengthOver { get; set; }
        public virtual int WipeTowerLoopsCount { get; set; }
        public virtual int? WipeTowerLoopsCountOver { get; set; }
        public virtual int WipeTowerBrimLoopsCount { get; set; }
        public virtual int? WipeTowerBrimLoopsCountOver { get; set; }
        /// <summary>
        /// These layer counts sit in the support region but are plain ints with their own nullable
        /// partners, like the other counts.
        /// </summary>
        public virtual int InfillSTopLayerCount { get; set; }
        public virtual int? InfillSTopLayerCountOver { get; set; }
        public virtual int InfillSBottomLayerCount { get; set; }
        public virtual int? InfillSBottomLayerCountOver { get; set; }

        #region 树状支撑

        /// <summary>
        /// Both the value and its partner are nullable ints, so an unset style and an unset partner
        /// are both null and cannot be told apart by type alone.
        /// </summary>
        public virtual int? CurrentTreeSupportStyle { get; set; }
        public virtual int? CurrentTreeSupportStyleOver { get; set; }

        #endregion

        #region 经典支撑

        /// <summary>
        /// 经典支撑和自动支撑共用这个字段，DB里使用枚举 SupportType.Classic 或者  SupportType.Organic;
        /// </summary>
        public virtual int? CurrentSupportType { get; set; }
        /// <summary>
        /// The partner is also a nullable int, so reading either member as the enum named above
        /// needs a null check first, because casting a null int? to a non-nullable enum throws
        /// InvalidOperationException.
        /// </summary>
        public virtual int? CurrentSupportTypeOver { get; set; }

        /// <summary>
        /// 经典支撑下的Normal支撑类型 Normal 或 Self
        /// </summary>
        public virtual int? CurrentNormalSupportStyle { get; set; }
        /// <summary>
        /// The style is stored as int? like the support type, so any int or null is accepted,
        /// including values outside the styles named above.
        /// </summary>
        public virtual int? CurrentNormalSupportStyleOver { get; set; }

        /// <summary>
        /// This mode has no base value and is not mapped, so it exists only on the in-memory
        /// object.
        /// </summary>
        [NotMapped]
        public virtual int? ClassicSupportModeOver { get; set; }
        /// <summary>
        /// The classic body infill type is a non-nullable int that defaults to 0, unlike the
        /// nullable type and style members above it.
        /// </summary>
        public virtual int ClassicSupportBodyInfillType { get; set; }
        public virtual int? ClassicSupportBodyInfillTypeOver { get; set; }

        #endregion

        /// <summary>
        /// The tree threshold angle and branch geometry use nullable types on both sides of each
        /// pair, while the XY distance below goes back to a non-nullable double with a nullable
        /// partner.
        /// </summary>
        public virtual int? TreeSupportThresholdAngle { get; set; }
        public virtual int? TreeSupportThresholdAngleOver { get; set; }
        public virtual double? TreeSupportBranchDistance { get; set; }
        public virtual double? TreeSupportBranchDistanceOver { get; set; }
        public virtual double? TreeSupportBranchDiameter { get; set; }
        public virtual double? TreeSupportBranchDiameterOver { get; set; }
        public virtual double? TreeSupportBranchAngle { get; set; }
        public virtual double? TreeSupportBranchAngleOver { get; set; }
        public virtual double? TreeSupportBranchDiameterAngle { get; set; }
        public virtual double? TreeSupportBranchDiameterAngleOver { get; set; }
        public virtual double TreeSupportXYDistance { get; set; }
        public virtual double? TreeSupportXYDistanceOver { get; set; }
        // 为了与 BambuSlicer 兼容, 添加这个参数
        [NotMapped]
        public virtual double? SupportObjectFirstLayerGapOver { get; set; }
        /// <summary>
        /// Tree and classic support each have an auto brim flag, but only the tree side has a
        /// non-nullable brim width; the classic brim width exists here only as a nullable member.
        /// </summary>
        public virtual bool TreeSupportAutoBrim { get; set; }
        public virtual bool? TreeSupportAutoBrimOver { get; set; }
        public virtual bool ClassicSupportAutoBrim { get; set; }
        public virtual bool? ClassicSupportAutoBrimOver { get; set; }
        public virtual double TreeSupportBrimWidth { get; set; }
        public virtual double? TreeSupportBrimWidthOver { get; set; }
        public virtual double? ClassicSupportBrimWidthOver { get; set; }
        /// <summary>
        /// The top and bottom Z distances are doubles that are not checked against the layer
        /// heights, so a gap smaller than one layer is stored as given.
        /// </summary>
        public virtual double TreeSupportTopZDistance { get; set; }
        public virtual double? TreeSupportTopZDistanceOver { get; set; }
        public virtual double TreeSupportBottomZDistance { get; set; }
        public virtual double? TreeSupportBottomZDistanceOver { get; set; }
        /// <summary>
        /// There is no check that the minimum layer height stays at or below the maximum, so a pair
        /// such as 0.3 and 0.1 is accepted.
        /// </summary>
        public virtual bool TreeSupportUseIndependentLayerHeight { get; set; }
        public virtual bool? TreeSupportUseIndependentLayerHeightOver { get; set; }
        public virtual double TreeSupportMinLayerHeight { get; set; }
        public virtual double? TreeSupportMinLayerHeightOver { get; set; }
        public virtual double TreeSupportMaxLayerHeight { get; set; }
        public virtual double? TreeSupportMaxLayerHeightOver { get; set; }

        /// <summary>
        /// The interface angle and its step are stored exactly as assigned, with no wrapping or
        /// clamping.
        /// </summary>
        public virtual double TreeSupportInterfaceFillAngle { get; set; }
        public virtual double? TreeSupportInterfaceFillAngleOver { get; set; }
        public virtual double TreeSupportInterfaceFillAngleStep { get; set; }
        public virtual double? TreeSupportInterfaceFillAngleStepOver { get; set; }
        /// <summary>
        /// Body and hybrid-normal fill types are ints rather than the enums used for skin and
        /// SupportFillType, so comparing them with enum values needs a cast.
        /// </summary>
        public virtual int TreeSupportBodyInfillType { get; set; }
        public virtual int? TreeSupportBodyInfillTypeOver { get; set; }
        public virtual int TreeSupportHybridNormalFillType { get; set; }
        public virtual int? TreeSupportHybridNormalFillTypeOver { get; set; }
        public virtual int TreeSupportBodyFillDensity { get; set; }
        public virtual int? TreeSupportBodyFillDensityOver { get; set; }
        public virtual double TreeSupportBodyFillAngle { get; set; }
        public virtual double? TreeSupportBodyFillAngleOver { get; set; }
        public virtual double TreeSupportBodyFillAngleStep { get; set; }
        public virtual double? TreeSupportBodyFillAngleStepOver { get; set; }
        /// <summary>
        /// TreeSupportMode is a non-nullable int that defaults to 0; CurrentTreeSupportStyle above
        /// is a separate nullable int, and no code here links the two.
        /// </summary>
        public virtual int TreeSupportWallCount { get; set; }
        public virtual int? TreeSupportWallCountOver { get; set; }
        public virtual int TreeSupportMode { get; set; }
        public virtual int? TreeSupportModeOver { get; set; }
        public virtual bool TreeSupportCriticalRegionsOnly { get; set; }
        public virtual bool? TreeSupportCriticalRegionsOnlyOver { get; set; }
        public virtual bool TreeSupportRemoveSmallOverhangs { get; set; }
        public virtual bool? TreeSupportRemoveSmallOverhangsOver { get; set; }

        // 统一使用的
        public virtual double? SupportBasePatternSpacingOver { get; set; }
        /// <summary>
        /// The base pattern and interface spacing members exist only in nullable form, so null is
        /// their only "no value" state.
        /// </summary>
        public virtual double? ClassicSupportBasePatternSpacingOver { get; set; }
        public virtual double? TreeSupportTopInterfaceSpacingOver { get; set; }
        public virtual double? TreeSupportBottomInterfaceSpacingOver { get; set; }


        #region 接触面相关

        /// <summary>
        /// The classic interface infill type is an int with a nullable partner, while its spacing,
        /// angle and angle step exist only as nullable doubles.
        /// </summary>
        public virtual int ClassicInterfaceSupportInfillType { get; set; }
        public virtual int? ClassicInterfaceSupportInfillTypeOver { get; set; }
        public virtual double? ClassicSupportTopInterfaceSpacingOver { get; set; }
        public virtual double? ClassicSupportBottomInterfaceSpacingOver { get; set; }

        public virtual double? ClassicSupportInterfaceFillAngleOver { get; set; }
        public virtual double? ClassicSupportInterfaceFillAngleStepOver { get; set; }

        /// <summary>
        /// This threshold angle exists only as a nullable int with no base member, whereas the tree
        /// threshold angle has both members.
        /// </summary>
        public virtual int? SupportThresholdAngleDegreeOver { get; set; }

        #endregion

        #region 经典支撑特有


        /// <summary>
        /// The classic Z distances, independent-layer flag, layer heights and small-overhang flag
        /// have only nullable members here, unlike the tree versions, which pair each one with a
        /// non-nullable value.
        /// </summary>
        public virtual double? ClassicSupportTopZDistanceOver { get; set; }
        public virtual double? ClassicSupportBottomZDistanceOver { get; set; }

        public virtual bool? ClassicSupportUseIndependentLayerHeightOver { get; set; }
        public virtual double? ClassicSupportMinLayerHeightOver { get; set; }
        public virtual double? ClassicSupportMaxLayerHeightOver { get; set; }

        public virtual bool? ClassicSupportRemoveSmallOverhangOver { get; set; }

        /// <summary>
        /// The classic wall count is an int, so 0 is both its default and a valid explicit count;
        /// only the nullable partner can record absence.
        /// </summary>
        public virtual int ClassicSupportWallCount { get; set; }
        public virtual int? ClassicSupportWallCountOver { get; set; }

        #endregion

        #region 混合支撑

        /// <summary>
        /// Every member of the hybrid support region carries NotMapped, so none of it is stored in
        /// or loaded from the entity's table, and changes last only as long as the object.
        /// </summary>
        [NotMapped]
        public virtual int? HybridSupportModeOver { get; set; }
        /// <summary>
        /// These hybrid flags are bools that default to false, and their bool? partners add null as
        /// a third state.
        /// </summary>
        [NotMapped]
        public virtual bool HybridSupportOnBuildPlateOnly { get; set; }
        [NotMapped]
        public virtual bool? HybridSupportOnBuildPlateOnlyOver { get; set; }

        [NotMapped]
        public virtual int? HybridSupportThresholdAngleDegreeOver { get; set; }

        [NotMapped]
        public virtual bool HybridSupportCriticalRegionsOnly { get; set; }

        [NotMapped]
        public virtual bool? HybridSupportCriticalRegionsOnlyOver { get; set; }

        [NotMapped]
        public virtual bool? HybridSupportRemoveSmallOverhangsOver { get; set; }

        // 支撑结构边缘扩张距离（开渐变重叠区域）
        [NotMapped]
        public virtual double HybridSupportExpansion { get; set; }
        /// <summary>
        /// The hybrid expansion is a double with no sign check, so a negative expansion is stored
        /// as given.
        /// </summary>
        [NotMapped]
        public virtual double? HybridSupportExpansionOver { get; set; }

        [NotMapped]
        public virtual double? HybridSupportXYDistanceOver { get; set; }
        [NotMapped]
        public virtual double? HybridSupportTopZDistanceOver { get; set; }
        [NotMapped]
        public virtual double? HybridSupportBottomZDistanceOver { get; set; }
        [NotMapped]
        public virtual bool? HybridSupportUseIndependentLayerHeightOver { get; set; }
        [NotMapped]
        public virtual double? HybridSupportMinLayerHeightOver { get; set; }
        [NotMapped]
        public virtual double? HybridSupportMaxLayerHeightOver { get; set; }
        [NotMapped]
        public virtual bool? HybridSupportGenerateTopInterfaceOver { get; set; }
        [NotMapped]
        public virtual int? HybridSupportTopInterfaceLayerCountOver { get; set; }
        [NotMapped]
        public virtual bool? HybridSupportGenerateBottomInterfaceOver { get; set; }
        [NotMapped]
        public virtual int? HybridSupportBottomInterfaceLayerCountOver { get; set; }

        #region 树状支撑特有
        /// <summary>
        /// The hybrid tree members share names with the mapped tree branch and body settings but
        /// are separate unmapped auto-properties, so setting one never changes the other.
        /// </summary>
        [NotMapped]
        public virtual double? HybridTreeSupportBranchDistanceOver { get; set; }
        [NotMapped]
        public virtual double? HybridTreeSupportBranchDiameterOver { get; set; }
        [NotMapped]
        public virtual double? HybridTreeSupportBranchAngleOver { get; set; }
        [NotMapped]
        public virtual double? HybridTreeSupportBranchDiameterAngleOver { get; set; }
        /// <summary>
        /// The body infill type and wall count of this group are non-nullable ints that default to
        /// 0; the rest of the group exists only in nullable form.
        /// </summary>
        [NotMapped]
        public virtual int HybridTreeSupportBodyInfillType { get; set; }
        [NotMapped]
        public virtual int? HybridTreeSupportBodyInfillTypeOver { get; set; }
        [NotMapped]
        public virtual int? HybridTreeSupportBodyFillDensityOver { get; set; }
        [NotMapped]
        public virtual double? HybridTreeSupportBodyFillAngleOver { get; set; }
        [NotMapped]
        public virtual double? HybridTreeSupportBodyFillAngleStepOver { get; set; }
        [NotMapped]
        public virtual int HybridTreeSupportWallCount { get; set; }
        [NotMapped]
        public virtual int? HybridTreeSupportWallCountOver { get; set; }
        #endregion

        #region 经典支撑特有
        /// <summary>
        /// The hybrid classic members likewise use separate unmapped storage, with the body infill
        /// type and wall count as non-nullable ints and the base angle as a non-nullable double.
        /// </summary>
        [NotMapped]
        public virtual int HybridClassicSupportBodyInfillType { get; set; }

        [NotMapped]
        public virtual int? HybridClassicSupportBodyInfillTypeOver { get; set; }
        [NotMapped]
        public virtual double? HybridClassicSupportBasePatternSpacingOver { get; set; }
        [NotMapped]
        public virtual double HybridClassicSupportBaseFillAngle { get; set; }

        [NotMapped]
        public virtual double? HybridClassicSupportBaseFillAngleOver { get; set; }

        [NotMapped]
        public virtual int HybridClassicSupportWallCount { get; set; }

        [NotMapped]
        public virtual int? HybridClassicSupportWallCountOver { get; set; }

        #endregion

        #region 接触面设置
        /// <summary>
        /// The hybrid interface settings keep tree and classic variants apart, each with its own
        /// int infill type and nullable partner; their spacing and angle members are nullable only.
        /// </summary>
        [NotMapped]
        public virtual int HybridTreeInterfaceSupportInfillType { get; set; }

        [NotMapped]
        public virtual int? HybridTreeInterfaceSupportInfillTypeOver { get; set; }
        [NotMapped]
        public virtual double? HybridTreeSupportInterfaceFillAngleOver { get; set; }
        [NotMapped]
        public virtual double? HybridTreeSupportInterfaceFillAngleStepOver { get; set; }
        [NotMapped]
        public virtual double? HybridTreeSupportTopInterfaceSpacingOver { get; set; }
        [NotMapped]
        public virtual double? HybridTreeSupportBottomInterfaceSpacingOver { get; set; }

        [NotMapped]
        public virtual int HybridClassicInterfaceSupportInfillType { get; set; }

        [NotMapped]
        public virtual int? HybridClassicInterfaceSupportInfillTypeOver { get; set; }

        [NotMapped]
        public virtual double? HybridClassicSupportTopInterfaceSpacingOver { get; set; }
        [NotMapped]
        public virtual double? HybridClassicSupportBottomInterfaceSpacingOver { get; set; }


        #endregion

        // 边缘稳定性设置
        [NotMapped]
        public virtual bool? HybridTreeSupportAutoBrimOver { get; set; }
        /// <summary>
        /// Among the hybrid brim members, only the classic auto brim has a non-nullable bool; the
        /// tree auto brim and both widths exist only as nullable members.
        /// </summary>
        [NotMapped]
        public virtual double? HybridTreeSupportBrimWidthOver { get; set; }
        [NotMapped]
        public virtual bool HybridClassicSupportAutoBrim { get; set; }

        [NotMapped]
        public virtual bool? HybridClassicSupportAutoBrimOver { get; set; }
        [NotMapped]
        public virtual double? HybridClassicSupportBrimWidthOver { get; set; }

        #endregion

        #region 有机树状支撑
        /// <summary>
        /// The organic tree members are also all NotMapped and have storage separate from the tree
        /// and hybrid tree members of the same kind; only the body infill type and the expansion
        /// have non-nullable forms.
        /// </summary>
        [NotMapped]
        public virtual int OrganicTreeSupportBodyInfillType { get; set; }

        [NotMapped]
        public virtual int? OrganicTreeSupportBodyInfillTypeOver { get; set; }
        [NotMapped]
        public virtual int? OrganicTreeSupportBodyFillDensityOver { get; set; }
        [NotMapped]
        public virtual double? OrganicTreeSupportBodyFillAngleOver { get; set; }
        [NotMapped]
        public virtual double? OrganicTreeSupportBodyFillAngleStepOver { get; set; }
        /// <summary>
        /// This mode exists only as a nullable int and is separate from the mapped TreeSupportMode.
        /// </summary>
        [NotMapped]
        public virtual int? OrganicTreeSupportModeOver { get; set; }


        // 支撑结构边缘扩张距离（开渐变重叠区域）
        [NotMapped]
        public virtual double OrganicTreeSupportExpansion { get; set; }
        [NotMapped]
        public virtual double? OrganicTreeSupportExpansionOver { get; set; }

        /// <summary>
        /// The organic brim settings exist only as nullable members, so null is their only unset
        /// state, while false and 0 are explicit values.
        /// </summary>
        [NotMapped]
        public virtual bool? OrganicTreeSupportAutoBrimOver { get; set; }
        [NotMapped]
        public virtual double? OrganicTreeSupportBrimWidthOver { get; set; }



        #endregion

        #endregion

    }
}
