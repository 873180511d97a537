/*
 * Holds the settings for the "Fortified" print mode as a plain data entity derived from
 * ProfileBaseEntity; its only logic is setting PrintMode in the constructor. Most settings come as
 * a pair: a base property and a nullable twin of the same type whose name ends in Over. The twin
 * starts null, so an instance can carry a value on each side independently. Nothing here checks
 * ranges, orderings or links between settings, so every setter stores any value of its type as
 * given. Four properties have initializers; every other non-nullable member starts at its type's
 * default (0, false, or enum value 0), and every nullable one starts null.
 */
using Aura2.Aura.Models.Enums;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace Aura.Models.Entities.TypedProfiles
{
    /// <summary>
    /// 增强（Fortified）模式对应的配置实体类
    /// </summary>
    public class FortifiedProfileEntity : ProfileBaseEntity
    {
        /// <summary>
        /// C# runs this class's property initializers first, then ProfileBaseEntity's constructor,
        /// then this body. A new instance therefore ends up with PrintMode "Fortified" whatever the
        /// base constructor assigns, until a caller replaces it.
        /// </summary>
        public FortifiedProfileEntity()
        {
            // PrintMode is inherited, so this assigns a base-class property rather than a member
            // declared in this class.
            PrintMode = "Fortified";
        }
        #region 路径规划相关
        /// <summary>
        /// A fresh instance has MinLayerTimeForSlowing 10 and MinLayerTimeForSlowingOver null.
        /// Being an int, it holds only whole values.
        /// </summary>
        public int MinLayerTimeForSlowing { get; set; } = 10;
        public int? MinLayerTimeForSlowingOver { get; set; }
        /// <summary>
        /// The base flag defaults to true and has two states. The nullable twin below has three:
        /// true, false, or no value.
        /// </summary>
        public bool EnableSlowDownAtShortPrintTimeLayer { get; set; } = true;
        public bool? EnableSlowDownAtShortPrintTimeLayerOver { get; set; }
        /// <summary>
        /// The literal 10 is stored as the double 10.0. There is no lower bound, so 0 or a negative
        /// speed is kept unchanged.
        /// </summary>
        public double MinPrintSpeedForSlowDownAtShortPrintTimeLayer { get; set; } = 10;
        public double? MinPrintSpeedForSlowDownAtShortPrintTimeLayerOver { get; set; }
        #endregion
        #region 填充相关     

        /// <summary>
        /// None of the cellular infill and support interface properties from here to the end of the
        /// region has an initializer. A fresh instance reads 0 for every double and int in this
        /// block, and false for the bools.
        /// </summary>
        public double InfillFCellularEW { get; set; } 
        public double? InfillFCellularEWOver { get; set; }
        public double InfillFCellularExtrusionFPercent { get; set; } 
        public double? InfillFCellularExtrusionFPercentOver { get; set; }
        public double InfillFCellularSpeedCoeff { get; set; } 
        public double? InfillFCellularSpeedCoeffOver { get; set; }
        public double InfillFCellularMinSegmentLength { get; set; } 
        public double? InfillFCellularMinSegmentLengthOver { get; set; }
        public double InfillFCellularExtendIntoPerimeters { get; set; } 
        public double? InfillFCellularExtendIntoPerimetersOver { get; set; }
        /// <summary>
        /// The top and bottom interface flags are independent of each other and of the layer counts
        /// below. Setting a flag false does not reset its count.
        /// </summary>
        public bool GenerateSupportTopInterface { get; set; } 
        public bool? GenerateSupportTopInterfaceOver { get; set; }
        public bool GenerateSupportBottomInterface { get; set; } 
        public bool? GenerateSupportBottomInterfaceOver { get; set; }
        /// <summary>
        /// The layer counts are ints with no lower bound, so a negative count is stored as given.
        /// </summary>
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
        /// <summary>
        /// This density is an int with no stated scale. SupportFillDensity further down is a double
        /// documented as 0–1, and this class converts nothing between the two.
        /// </summary>
        public int SupportInterfaceFillDensity { get; set; } 
        public int? SupportInterfaceFillDensityOver { get; set; }
        public int SupportInterfaceSpeed { get; set; } 
        public int? SupportInterfaceSpeedOver { get; set; }
        /// <summary>
        /// The property shares its name with its enum type, a form C# allows. Its default is the
        /// enum value 0.
        /// </summary>
        public TreeInterfaceSupportInfillType TreeInterfaceSupportInfillType { get; set; } 
        public TreeInterfaceSupportInfillType? TreeInterfaceSupportInfillTypeOver { get; set; }
        #endregion
        #region 纤维相关
        /// <summary>
        /// AllowGenerateFiber has no Over twin, so unlike its neighbours it carries a single value,
        /// starting false.
        /// </summary>
        public bool AllowGenerateFiber { get; set; }

        /// <summary>
        /// 【**纤维切刀**】 是否开启切刀Z跳
        /// </summary>
        public bool FiberDoZHopAfterCut { get; set; }
        /// <summary>
        /// The Z-hop flag starts false and its twin starts null. Neither affects the other when
        /// set.
        /// </summary>
        public bool? FiberDoZHopAfterCutOver { get; set; }

        /// <summary>
        /// 【**纤维切刀**】 纤维打印顺序，输出时遵照Original顺序
        /// </summary>
        public FiberPrintOrder FiberPrintOrder { get; set; }
        /// <summary>
        /// This property also shares its enum type's name. Like the other enum-typed members, a new
        /// instance holds enum value 0, whether or not a named member has that value.
        /// </summary>
        public FiberPrintOrder? FiberPrintOrderOver { get; set; }

        /// <summary>
        /// 【**纤维切刀**】 （起始点） 切刀区域定义：起始点专用（上限）
        /// </summary>
        public int FiberStartMaxSpeed { get; set; }
        /// <summary>
        /// The cutter speed limits form three groups of three ints (start, normal, finish), each
        /// with Max, Min and MinLimit. Nothing checks that Max is at least Min, so Max 5 with Min
        /// 20 is stored unchanged.
        /// </summary>
        public int? FiberStartMaxSpeedOver { get; set; }
        /// <summary>
        /// 【**纤维切刀**】 （起始点） 切刀区域定义：起始点专用（下限）
        /// </summary>
        public int FiberStartMinSpeed { get; set; }
        public int? FiberStartMinSpeedOver { get; set; }
        /// <summary>
        /// 【**纤维切刀**】 （起始点） 切刀区域定义：起始点专用（硬上限）
        /// </summary>
        public int FiberStartMinLimitSpeed { get; set; }
        public int? FiberStartMinLimitSpeedOver { get; set; }
        /// <summary>
        /// 【**纤维切刀**】 （普通） 切刀区域定义：速度上限
        /// </summary>
        public int FiberNormalMaxSpeed { get; set; }
        public int? FiberNormalMaxSpeedOver { get; set; }
        /// <summary>
        /// 【**纤维切刀**】 （普通） 切刀区域定义：速度下限
        /// </summary>
        public int FiberNormalMinSpeed { get; set; }
        public int? FiberNormalMinSpeedOver { get; set; }
        /// <summary>
        /// 【**纤维切刀**】 （普通） 切刀区域定义：速度硬上限
        /// </summary>
        public int FiberNormalMinLimitSpeed { get; set; }
        /// <summary>
        /// The normal-section triple stands apart from the start and finish triples. Changing one
        /// group copies nothing into the others.
        /// </summary>
        public int? FiberNormalMinLimitSpeedOver { get; set; }
        /// <summary>
        /// 【**纤维切刀**】 （结束点） 切刀区域定义：结束点专用（上限）
        /// </summary>
        public int FiberFinishMaxSpeed { get; set; }
        public int? FiberFinishMaxSpeedOver { get; set; }
        /// <summary>
        /// 【**纤维切刀**】 （结束点） 切刀区域定义：结束点专用（下限）
        /// </summary>
        public int FiberFinishMinSpeed { get; set; }
        public int? FiberFinishMinSpeedOver { get; set; }
        /// <summary>
        /// 【**纤维切刀**】 （结束点） 切刀区域定义：结束点专用（硬上限）
        /// </summary>
        public int FiberFinishMinLimitSpeed { get; set; }
        /// <summary>
        /// The finish-section triple, like the other two, starts at 0, 0, 0 with all three twins
        /// null.
        /// </summary>
        public int? FiberFinishMinLimitSpeedOver { get; set; }
        /// <summary>
        /// 【**纤维切刀**】 从A到B的路径打印速度过低时，允许修正打印速度，然后再打印上限
        /// </summary>
        public bool OverrideCorrectionSegmentSpeed { get; set; }
        /// <summary>
        /// The flag and the two correction thresholds below are separate properties. Setting the
        /// flag false leaves CorrectionMoveSpeed and CorrectionMoveFiberFeedrate holding whatever
        /// they had.
        /// </summary>
        public bool? OverrideCorrectionSegmentSpeedOver { get; set; }
        /// <summary>
        /// 【**纤维切刀**】 允许被修正的打印速度（下限）
        /// </summary>
        public double CorrectionMoveSpeed { get; set; }
        public double? CorrectionMoveSpeedOver { get; set; }
        /// <summary>
        /// 【**纤维切刀**】 允许被修正的纤维送丝速度（上限）
        /// </summary>
        public double CorrectionMoveFiberFeedrate { get; set; }
        public double? CorrectionMoveFiberFeedrateOver { get; set; }
        /// <summary>
        /// 【**纤维切刀**】 圆弧半径生成最小限制
        /// </summary>
        public double FiberMinRadius { get; set; }
        /// <summary>
        /// FiberMinRadius has no initializer, so a new instance holds 0.
        /// </summary>
        public double? FiberMinRadiusOver { get; set; }
        /// <summary>
        /// 【**纤维切刀**】 圆弧每段最大长度。太长容易导致分辨不足而无法正确计算切刀区域，太短会导致运算过多，因此存在限制。1.0mm i3M的切刀比较合适
        /// </summary>
        public double FiberMaxArcSegmentLength { get; set; }
        /// <summary>
        /// Despite the suggested value in its summary, this length starts at 0. It differs from 0
        /// only once something assigns it.
        /// </summary>
        public double? FiberMaxArcSegmentLengthOver { get; set; }
        /// <summary>
        /// 【**纤维切刀**】 靠近起点的纤维起始进给长度，1.0——3.0mm 均可
        /// </summary>
        public double FiberStartLength { get; set; }
        /// <summary>
        /// FiberStartLength, FiberSlowLength and FiberTensionLength are independent doubles that
        /// all start at 0. The 1.0–3.0 guidance in their summaries is not enforced here.
        /// </summary>
        public double? FiberStartLengthOver { get; set; }
        /// <summary>
        /// 【**纤维切刀**】 靠近终点的纤维停止前的减速长度，1.0——3.0mm 均可
        /// </summary>
        public double FiberSlowLength { get; set; }
        public double? FiberSlowLengthOver { get; set; }
        /// <summary>
        /// 【**纤维切刀**】 靠近终点的纤维停止前的张紧进给长度，1.0——3.0mm 均可
        /// </summary>
        public double FiberTensionLength { get; set; }
        public double? FiberTensionLengthOver { get; set; }
        /// <summary>
        /// 【**纤维切刀**】 靠近终点的张紧速度。最终纤维就是被这个速度硬生生拽断的
        /// </summary>
        public double FiberTensionFeedrate { get; set; }
        /// <summary>
        /// The tension feedrate is a double with no initializer or bound, so a fresh instance holds
        /// 0.
        /// </summary>
        public double? FiberTensionFeedrateOver { get; set; }
        /// <summary>
        /// 【**纤维切刀**】 纤维切刀后释放纤维的长度，会在G1 X Y E pos 后，紧跟 G92 E-释放。0.1--0.2mm足够了
        /// </summary>
        public double FiberTensionReleaseFraction { get; set; }
        /// <summary>
        /// The release amount starts at 0. As a double it holds small amounts such as 0.15 exactly
        /// as written.
        /// </summary>
        public double? FiberTensionReleaseFractionOver { get; set; }
        /// <summary>
        /// 【**纤维切刀**】 切割后回抽的料丝量，防止拉扯。设置为0即等价于不开启此功能
        /// </summary>
        public double FiberAfterCutExtrusionMultP { get; set; }
        /// <summary>
        /// With no initializer this starts at 0, which by its own summary means the feature is off
        /// on a freshly constructed instance.
        /// </summary>
        public double? FiberAfterCutExtrusionMultPOver { get; set; }
        /// <summary>
        /// **纤维填充模式** 要求生成纤维填充走线
        /// </summary>
        public bool GenerateFiberInfill { get; set; }
        /// <summary>
        /// GenerateFiberInfill starts false and InfillFType holds enum value 0. The style and
        /// density settings below are stored regardless of the flag.
        /// </summary>
        public bool? GenerateFiberInfillOver { get; set; }
        /// <summary>
        /// **纤维填充模式** 填充路径样式
        /// </summary>
        public FiberInfillType InfillFType { get; set; }
        public FiberInfillType? InfillFTypeOver { get; set; }
        /// <summary>
        /// **纤维填充模式** 菱形填充，密度，0--100，推荐25
        /// </summary>
        public int InfillFRhombicFillDensity { get; set; }
        /// <summary>
        /// The fiber infill densities are ints on a 0–100 scale per their summaries, so the
        /// recommended 25 is stored as 25, not 0.25. No clamp stops values outside that range.
        /// </summary>
        public int? InfillFRhombicFillDensityOver { get; set; }
        /// <summary>
        /// **纤维填充模式** 菱形填充，第一肋条角度
        /// </summary>
        public int InfillFRhombicFirstRibAngle { get; set; }
        public int? InfillFRhombicFirstRibAngleOver { get; set; }
        /// <summary>
        ///  **纤维填充模式** 菱形填充，第二肋条角度
        /// </summary>
        public int InfillFRhombicSecondRibAngle { get; set; }
        /// <summary>
        /// The two rhombic rib angles are separate ints. Nothing relates one to the other.
        /// </summary>
        public int? InfillFRhombicSecondRibAngleOver { get; set; }
        /// <summary>
        /// **纤维填充模式** 异网格填充，密度，0--100，推荐25
        /// </summary>
        public int InfillFAnisogridFillDensity { get; set; }
        public int? InfillFAnisogridFillDensityOver { get; set; }
        /// <summary>
        /// **纤维填充模式** 异网格填充，中间填充角度
        /// </summary>
        public int InfillFAnisogridFillAngle { get; set; }
        public int? InfillFAnisogridFillAngleOver { get; set; }
        /// <summary>
        /// **纤维填充模式** 异网格填充，肋条角度
        /// </summary>
        public int InfillFAnisogridRibsAngle { get; set; }
        /// <summary>
        /// The anisogrid density and the two anisogrid angles have no initializers, so all three
        /// start at 0.
        /// </summary>
        public int? InfillFAnisogridRibsAngleOver { get; set; }
        /// <summary>
        /// **纤维填充模式** 等网格格子填充，密度，0--100，推荐25
        /// </summary>
        public int InfillFIsogridFillDensity { get; set; }
        public int? InfillFIsogridFillDensityOver { get; set; }
        /// <summary>
        /// **纤维填充模式** 等网格填充，填充角度
        /// </summary>
        public int InfillFIsogridFillAngle { get; set; }
        /// <summary>
        /// The isogrid density and angle are independent of the other grid styles' values, even
        /// when InfillFType selects a different style.
        /// </summary>
        public int? InfillFIsogridFillAngleOver { get; set; }
        /// <summary>
        /// **纤维填充模式** 四边网格格子填充，密度，0--100，推荐25
        /// </summary>
        public int InfillFTetragridFillDensity { get; set; }
        public int? InfillFTetragridFillDensityOver { get; set; }
        /// <summary>
        /// **纤维填充模式** 四边网格填充，网格角度
        /// </summary>
        public int InfillFTetragridFillAngle { get; set; }
        public int? InfillFTetragridFillAngleOver { get; set; }
        /// <summary>
        /// **纤维填充模式** 四边网格填充，肋条角度，一般固定60度
        /// </summary>
        public int InfillFTetragridRibsAngle { get; set; }
        public int? InfillFTetragridRibsAngleOver { get; set; }
        /// <summary>
        /// **纤维填充模式** 四边网格填充，肋条侧边角度，一般固定45度
        /// </summary>
        public int InfillFTetragridSideAngle { get; set; }
        /// <summary>
        /// The summaries give 60 and 45 as typical tetragrid rib and side angles, yet both start at
        /// 0 because neither has an initializer.
        /// </summary>
        public int? InfillFTetragridSideAngleOver { get; set; }
        /// <summary>
        /// **纤维填充模式** 最上层和最下层实心填充时的实心角度。比如 30|-30|90|0
        /// </summary>
        public string? InfillFSolidAngleList { get; set; }
        /// <summary>
        /// The angle list is kept as a single string; this class does no splitting on '|' or number
        /// parsing. Both it and its twin start null, and an empty string is a separate state from
        /// null.
        /// </summary>
        public string? InfillFSolidAngleListOver { get; set; }
        /// <summary>
        /// **纤维填充模式** 异网格填充时的 肋条位置模式
        /// </summary>
        public AnisogridRibPlacement InfillFAnisogridRibPlacement { get; set; }
        /// <summary>
        /// The rib placement holds enum value 0 until assigned.
        /// </summary>
        public AnisogridRibPlacement? InfillFAnisogridRibPlacementOver { get; set; }
        /// <summary>
        /// **纤维填充模式** 要求生成纤维轮廓（即纤维轨迹在实体边缘行走）
        /// </summary>
        public bool GenerateFiberPerimeters { get; set; }
        /// <summary>
        /// GenerateFiberPerimeters and MustGenerateFiberPerimeters, declared further down, are
        /// separate flags. Setting one does not change the other.
        /// </summary>
        public bool? GenerateFiberPerimetersOver { get; set; }
        /// <summary>
        /// **纤维填充模式** 纤维外轮廓轨迹的环数量
        /// </summary>
        public int InsetFOuterCount { get; set; }
        public int? InsetFOuterCountOver { get; set; }
        /// <summary>
        /// **纤维填充模式** 纤维内轮廓轨迹的环数量
        /// </summary>
        public int InsetFInnerCount { get; set; }
        /// <summary>
        /// The outer and inner fiber loop counts are ints with no cap and no relation to each
        /// other.
        /// </summary>
        public int? InsetFInnerCountOver { get; set; }
        /// <summary>
        /// **纤维填充模式** 外轮廓轨迹的环数量怎样用作人工添加的光敏轮廓（outerwall）
        /// </summary>
        public int InsetXPOuterWithFiberCount { get; set; }
        public int? InsetXPOuterWithFiberCountOver { get; set; }
        /// <summary>
        /// **纤维填充模式** 内轮廓轨迹的环数量怎样用作人工添加的光敏内轮廓（innerwall）
        /// </summary>
        public int InsetXPInnerWithFiberCount { get; set; }
        /// <summary>
        /// The InsetXP counts are stored independently of the InsetF loop counts above. Nothing
        /// stops them from exceeding those counts.
        /// </summary>
        public int? InsetXPInnerWithFiberCountOver { get; set; }
        /// <summary>
        /// **纤维填充模式** 纤维轨迹的平均塑料线宽度
        /// </summary>
        public double InsetXFEW { get; set; }
        public double? InsetXFEWOver { get; set; }
        /// <summary>
        /// **纤维填充模式** 进料挤出速度倍率（以基准层第一个图形打印速度为基准值）
        /// </summary>
        public double InsetXFExtrusionFPercent { get; set; }
        public double? InsetXFExtrusionFPercentOver { get; set; }
        /// <summary>
        /// **纤维填充模式** 纤维轮廓打印速度倍率
        /// </summary>
        public double InsetXFSpeedCoeff { get; set; }
        public double? InsetXFSpeedCoeffOver { get; set; }
        /// <summary>
        /// **纤维填充模式** 纤维轮廓路径最小允许片段长度
        /// </summary>
        public double MinimumPerimeterLength { get; set; }
        /// <summary>
        /// MinimumPerimeterLength starts at 0, so on a fresh instance the minimum segment length is
        /// zero.
        /// </summary>
        public double? MinimumPerimeterLengthOver { get; set; }
        /// <summary>
        /// **纤维填充模式** 纤维填充路径平均塑料线宽
        /// </summary>
        public double InfillFSolidEW { get; set; }
        public double? InfillFSolidEWOver { get; set; }
        /// <summary>
        /// **纤维填充模式** 进料挤出速度倍率（以基准层第一个图形打印速度为基准值）
        /// </summary>
        public double InfillFSolidExtrusionFPercent { get; set; }
        public double? InfillFSolidExtrusionFPercentOver { get; set; }
        /// <summary>
        /// **纤维填充模式** 纤维填充路径打印速度倍率
        /// </summary>
        public double InfillFSolidSpeedCoeff { get; set; }
        public double? InfillFSolidSpeedCoeffOver { get; set; }
        /// <summary>
        /// **纤维填充模式** 纤维填充路径路径最小允许片段长度
        /// </summary>
        public double InfillFSolidMinSegmentLength { get; set; }
        public double? InfillFSolidMinSegmentLengthOver { get; set; }
        /// <summary>
        /// **纤维填充模式** 纤维填充路径允许侵入外纤维轮廓的最大值
        /// </summary>
        public double InfillFSolidExtendIntoPerimeters { get; set; }
        /// <summary>
        /// Like the rest of the solid fiber infill group, this starts at 0 with its twin null.
        /// </summary>
        public double? InfillFSolidExtendIntoPerimetersOver { get; set; }
        /// <summary>
        /// **纤维转化为支撑** 要求生成支撑
        /// </summary>
        public bool GenerateSupport { get; set; }
        /// <summary>
        /// GenerateSupport is independent of the GenerateSupportTopInterface and
        /// GenerateSupportBottomInterface flags in the infill region.
        /// </summary>
        public bool? GenerateSupportOver { get; set; }
        /// <summary>
        /// **纤维转化为支撑** 进料挤出速度倍率（以基准层第一个图形打印速度为基准值）
        /// </summary>
        public double SupportExtrusionMultP { get; set; }
        public double? SupportExtrusionMultPOver { get; set; }
        /// <summary>
        /// **纤维转化为支撑** 纤维填充路径平均塑料线宽
        /// </summary>
        public double SupportEWCoeff { get; set; }
        public double? SupportEWCoeffOver { get; set; }
        /// <summary>
        /// **纤维转化为支撑** 生成何种支撑纤维
        /// </summary>
        public SupportInfillType SupportFillType { get; set; }
        public SupportInfillType? SupportFillTypeOver { get; set; }
        /// <summary>
        /// **纤维转化为支撑** 填充密度 0--1
        /// </summary>
        public double SupportFillDensity { get; set; }
        /// <summary>
        /// Per its summary this density is on a 0–1 scale, so a quarter is 0.25 here. The fiber
        /// infill densities above store 25 for the same share.
        /// </summary>
        public double? SupportFillDensityOver { get; set; }
        /// <summary>
        /// **纤维转化为支撑** 底部支撑填充要求的角度
        /// </summary>
        public double ClassicSupportBaseFillAngle { get; set; }
        public double? ClassicSupportBaseFillAngleOver { get; set; }
        /// <summary>
        /// **纤维转化为支撑** 最大环数
        /// </summary>
        public int SupportShellLoopsCount { get; set; }
        public int? SupportShellLoopsCountOver { get; set; }
        /// <summary>
        /// **纤维转化为支撑** 支撑路径打印速度
        /// </summary>
        public int SupportSpeed { get; set; }
        /// <summary>
        /// SupportSpeed is an int, so fractional speeds cannot be stored in it.
        /// </summary>
        public int? SupportSpeedOver { get; set; }
        /// <summary>
        /// **纤维转化为支撑** 执行光敏支撑结构与支撑纤维之间的偏移（空气缝隙）执行
        /// </summary>
        public bool SupportDoAirgaps { get; set; }
        public bool? SupportDoAirgapsOver { get; set; }
        /// <summary>
        /// **纤维转化为支撑** 光敏支撑结构与支撑纤维之间的竖直偏移
        /// </summary>
        public int SupportAirGapTop { get; set; }
        /// <summary>
        /// SupportDoAirgaps and the two gap values are separate. A gap value stays stored when the
        /// flag is false.
        /// </summary>
        public int? SupportAirGapTopOver { get; set; }
        /// <summary>
        /// **纤维转化为支撑** 光敏支撑结构与支撑纤维之间的水平偏移
        /// </summary>
        public double SupportAirGapBottom { get; set; }
        public double? SupportAirGapBottomOver { get; set; }
        /// <summary>
        /// **纤维转化为支撑** 光敏支撑结构与模型之间的水平距离
        /// </summary>
        public double ClassicSupportXYDistance { get; set; }
        public double? ClassicSupportXYDistanceOver { get; set; }
        /// <summary>
        /// **纤维转化为支撑** 支撑纤维区域允许扩张的距离限制
        /// </summary>
        public double ClassicSupportExpansion { get; set; }
        public double? ClassicSupportExpansionOver { get; set; }
        /// <summary>
        /// **纤维转化为支撑** 树状支撑纤维区域允许扩张的尺寸限制
        /// </summary>
        public double TreeSupportExpansion { get; set; }
        public double? TreeSupportExpansionOver { get; set; }
        /// <summary>
        /// **纤维转化为支撑** 为了纤维支撑物体本身所需的间隙系数，如果有支撑生成的话。0代表完全折叠，1代表距离和支撑距离区域之外的区域
        /// </summary>
        public double SelfSupportDistanceCoeff { get; set; }
        /// <summary>
        /// The 0–1 range in the summary is not enforced, so a value such as 1.5 is kept as given.
        /// </summary>
        public double? SelfSupportDistanceCoeffOver { get; set; }
        #endregion
        #region 支撑相关
        /// <summary>
        /// **生成内部杆支撑** 要求生成内部杆支撑
        /// </summary>
        public bool GenerateInternalSupport { get; set; }
        /// <summary>
        /// GenerateInternalSupport starts false with a null twin.
        /// </summary>
        public bool? GenerateInternalSupportOver { get; set; }
        /// <summary>
        /// **生成擦拭轨迹** 要求生成擦拭塔
        /// </summary>
        public bool GenerateWipeTower { get; set; }
        /// <summary>
        /// The wipe tower flag is independent of the geometry below. Position, width and length
        /// start at 0 and keep their values when the flag is false.
        /// </summary>
        public bool? GenerateWipeTowerOver { get; set; }
        /// <summary>
        /// **生成擦拭轨迹** 擦拭轨迹的X轴位置
        /// </summary>
        public double WipeTowerPosX { get; set; }
        public double? WipeTowerPosXOver { get; set; }
        /// <summary>
        /// **生成擦拭轨迹** 擦拭轨迹的Y轴位置
        /// </summary>
        public double WipeTowerPosY { get; set; }
        public double? WipeTowerPosYOver { get; set; }
        /// <summary>
        /// **生成擦拭轨迹** 擦拭轨迹的宽度
        /// </summary>
        public double WipeTowerWidth { get; set; }
        public double? WipeTowerWidthOver { get; set; }
        /// <summary>
        /// **生成擦拭轨迹** 擦拭轨迹的长度
        /// </summary>
        public double WipeTowerLength { get; set; }
        public double? WipeTowerLengthOver { get; set; }
        /// <summary>
        /// **生成擦拭轨迹** 擦拭轨迹环数量
        /// </summary>
        public int WipeTowerLoopsCount { get; set; }
        public int? WipeTowerLoopsCountOver { get; set; }
        /// <summary>
        /// **生成擦拭轨迹** 擦拭轨迹出现于首层的刷扫，外圈数量
        /// </summary>
        public int WipeTowerBrimLoopsCount { get; set; }
        /// <summary>
        /// The loop counts are ints with no lower bound, and both start at 0.
        /// </summary>
        public int? WipeTowerBrimLoopsCountOver { get; set; }
        /// <summary>
        /// 树状支撑样式 WidowMaker, NormalStyle, SquareBranch,
        /// </summary>
        public int? CurrentTreeSupportStyle { get; set; }
        /// <summary>
        /// The three selectors here are nullable ints whose summaries list named options. This
        /// class stores only the number, not an enum, so it ties no number to a name, and both base
        /// and twin can be null.
        /// </summary>
        public int? CurrentTreeSupportStyleOver { get; set; }
        /// <summary>
        /// 支撑类型： ClassicNormal, ClassicTree, TreeMix
        /// </summary>
        public int? CurrentSupportType { get; set; }
        public int? CurrentSupportTypeOver { get; set; }
        /// <summary>
        /// 普通支撑样式：Line, Grid
        /// </summary>
        public int? CurrentNormalSupportStyle { get; set; }
        public int? CurrentNormalSupportStyleOver { get; set; }
        /// <summary>
        /// **树状支撑** 支撑生成特征角
        /// </summary>
        public int? TreeSupportThresholdAngle { get; set; }
        /// <summary>
        /// Unlike most settings, this base value is itself nullable and starts null rather than 0,
        /// so readers must handle null on both the base and its twin.
        /// </summary>
        public int? TreeSupportThresholdAngleOver { get; set; }
        /// <summary>
        /// **树状支撑** 树状分支的距离
        /// </summary>
        public double? TreeSupportBranchDistance { get; set; }
        public double? TreeSupportBranchDistanceOver { get; set; }
        /// <summary>
        /// **树状支撑** 树状分支的直径
        /// </summary>
        public double? TreeSupportBranchDiameter { get; set; }
        public double? TreeSupportBranchDiameterOver { get; set; }
        /// <summary>
        /// **树状支撑** 树状枝条的角度
        /// </summary>
        public double? TreeSupportBranchAngle { get; set; }
        public double? TreeSupportBranchAngleOver { get; set; }
        /// <summary>
        /// **树状支撑** 树状枝条的特征角度
        /// </summary>
        public double? TreeSupportBranchDiameterAngle { get; set; }
        /// <summary>
        /// The nullable tree branch doubles start null. The non-nullable tree doubles that follow
        /// start at 0.
        /// </summary>
        public double? TreeSupportBranchDiameterAngleOver { get; set; }
        /// <summary>
        /// **树状+普通支撑** 支撑结构和模型距离
        /// </summary>
        public double TreeSupportXYDistance { get; set; }
        /// <summary>
        /// TreeSupportXYDistance is a plain double shared by tree and normal support per its
        /// summary. It starts at 0.
        /// </summary>
        public double? TreeSupportXYDistanceOver { get; set; }
        /// <summary>
        /// **树状支撑** 是否自动添加支撑地基
        /// </summary>
        public bool TreeSupportAutoBrim { get; set; }
        public bool? TreeSupportAutoBrimOver { get; set; }
        /// <summary>
        /// **普通支撑** 是否自动添加支撑结构地基
        /// </summary>
        public bool ClassicSupportAutoBrim { get; set; }
        /// <summary>
        /// The tree and normal auto-brim flags are separate and both start false.
        /// </summary>
        public bool? ClassicSupportAutoBrimOver { get; set; }
        /// <summary>
        /// **树状支撑** 支撑帽/支撑根的宽度
        /// </summary>
        public double TreeSupportBrimWidth { get; set; }
        /// <summary>
        /// **普通支撑** 支撑帽/支撑根的宽度
        /// </summary>
        public double ClassicSupportBrimWidth { get; set; }
        /// <summary>
        /// These two lines are the twins of TreeSupportBrimWidth and ClassicSupportBrimWidth,
        /// declared together after both base properties. The first belongs to TreeSupportBrimWidth.
        /// </summary>
        public double? TreeSupportBrimWidthOver { get; set; }
        public double? ClassicSupportBrimWidthOver { get; set; }
        /// <summary>
        /// **树状支撑** 支撑结构 Z 上距
        /// </summary>
        public double TreeSupportTopZDistance { get; set; }
        public double? TreeSupportTopZDistanceOver { get; set; }
        /// <summary>
        /// **树状支撑** 支撑结构 Z 下距
        /// </summary>
        public double TreeSupportBottomZDistance { get; set; }
        /// <summary>
        /// The top and bottom Z distances are independent doubles, and both start at 0.
        /// </summary>
        public double? TreeSupportBottomZDistanceOver { get; set; }
        /// <summary>
        /// **树状支撑** 支撑结构使用独立于模型的 Z 层厚度
        /// </summary>
        public bool TreeSupportUseIndependentLayerHeight { get; set; }
        public bool? TreeSupportUseIndependentLayerHeightOver { get; set; }
        /// <summary>
        /// **树状支撑** 最小层厚
        /// </summary>
        public double TreeSupportMinLayerHeight { get; set; }
        public double? TreeSupportMinLayerHeightOver { get; set; }
        /// <summary>
        /// **树状支撑** 最大层厚
        /// </summary>
        public double TreeSupportMaxLayerHeight { get; set; }
        /// <summary>
        /// Nothing keeps the minimum layer height at or below the maximum, so a minimum of 0.3 with
        /// a maximum of 0.1 is stored unchanged.
        /// </summary>
        public double? TreeSupportMaxLayerHeightOver { get; set; }
        /// <summary>
        /// **树状支撑** 树状支撑的接口路径角度
        /// </summary>
        public double TreeSupportInterfaceFillAngle { get; set; }
        public double? TreeSupportInterfaceFillAngleOver { get; set; }
        /// <summary>
        /// **树状支撑** 树状支撑接口的角度变化步骤。0为不变
        /// </summary>
        public double TreeSupportInterfaceFillAngleStep { get; set; }
        /// <summary>
        /// The step starts at 0, which its summary defines as no change, so a fresh instance keeps
        /// the interface angle fixed.
        /// </summary>
        public double? TreeSupportInterfaceFillAngleStepOver { get; set; }
        /// <summary>
        /// **树状支撑** 支撑填充路径模式
        /// </summary>
        public int TreeSupportBodyInfillType { get; set; }
        /// <summary>
        /// The body infill type and the hybrid normal fill type are plain ints, not enums, so any
        /// int is accepted.
        /// </summary>
        public int? TreeSupportBodyInfillTypeOver { get; set; }
        /// <summary>
        /// **树状支撑** 混合模式下的普通支撑样式
        /// </summary>
        public int TreeSupportHybridNormalFillType { get; set; }
        public int? TreeSupportHybridNormalFillTypeOver { get; set; }
        /// <summary>
        /// **树状支撑** 支撑模式的填充密度
        /// </summary>
        public int TreeSupportBodyFillDensity { get; set; }
        public int? TreeSupportBodyFillDensityOver { get; set; }
        /// <summary>
        /// **树状支撑** 支撑模式的填充角度
        /// </summary>
        public double TreeSupportBodyFillAngle { get; set; }
        public double? TreeSupportBodyFillAngleOver { get; set; }
        /// <summary>
        /// **树状支撑** 支撑模式的填充角度步进
        /// </summary>
        public double TreeSupportBodyFillAngleStep { get; set; }
        /// <summary>
        /// The body angle step starts at 0 and is independent of the interface angle step above.
        /// </summary>
        public double? TreeSupportBodyFillAngleStepOver { get; set; }
        /// <summary>
        /// **树状支撑** 支撑模式的环数量
        /// </summary>
        public int TreeSupportWallCount { get; set; }
        public int? TreeSupportWallCountOver { get; set; }
        /// <summary>
        /// **树状支撑** 树状支撑模式
        /// </summary>
        public int TreeSupportMode { get; set; }
        /// <summary>
        /// TreeSupportMode is an int selector with no enum attached, starting at 0.
        /// </summary>
        public int? TreeSupportModeOver { get; set; }
        /// <summary>
        /// **树状支撑** （有机支撑）仅支撑关键区域
        /// </summary>
        public bool TreeSupportCriticalRegionsOnly { get; set; }
        public bool? TreeSupportCriticalRegionsOnlyOver { get; set; }
        /// <summary>
        /// **树状支撑** （有机支撑）删除落到底面的小悬垂线
        /// </summary>
        public bool TreeSupportRemoveSmallOverhangs { get; set; }
        /// <summary>
        /// The two organic flags both start false and are stored whatever TreeSupportMode holds.
        /// </summary>
        public bool? TreeSupportRemoveSmallOverhangsOver { get; set; }
        /// <summary>
        /// **树状支撑** （有机支撑）圆锥尾部部分的角度，即支撑尾锥的角度，当前圆锥不够时，尾部的尖角支撑开始切细的支撑角度
        /// </summary>
        public double OrganicTreeSupportBranchAngle { get; set; }
        public double? OrganicTreeSupportBranchAngleOver { get; set; }
        /// <summary>
        /// **树状支撑** （有机支撑）首选角度，最好的生成支撑角度
        /// </summary>
        public double OrganicTreeSupportPreferredBranchAngle { get; set; }
        /// <summary>
        /// The organic branch angle and preferred angle are independent doubles. Nothing orders one
        /// relative to the other.
        /// </summary>
        public double? OrganicTreeSupportPreferredBranchAngleOver { get; set; }
        /// <summary>
        /// **树状支撑** （有机支撑）没有接触点的情况下，树分支的距离
        /// </summary>
        public double OrganicTreeSupportBranchDistance { get; set; }
        public double? OrganicTreeSupportBranchDistanceOver { get; set; }
        /// <summary>
        /// **树状支撑** （有机支撑）树分支的直径。与t-1层支撑链接的直径（锥的底部部分）直径
        /// </summary>
        public double OrganicTreeSupportBranchDiameter { get; set; }
        public double? OrganicTreeSupportBranchDiameterOver { get; set; }
        /// <summary>
        /// **树状支撑** （有机支撑）支撑树状分支模样的直径，与模型接触的点
        /// </summary>
        public double OrganicTreeSupportTipDiameter { get; set; }
        /// <summary>
        /// The tip diameter and branch diameter are separate values with no relation enforced, and
        /// both start at 0.
        /// </summary>
        public double? OrganicTreeSupportTipDiameterOver { get; set; }
        /// <summary>
        /// **树状支撑** （有机支撑）顶部密度
        /// </summary>
        public int OrganicTreeSupportTopDensity { get; set; }
        /// <summary>
        /// The organic top density is an int with no stated scale, starting at 0.
        /// </summary>
        public int? OrganicTreeSupportTopDensityOver { get; set; }
        /// <summary>
        /// 擦拭轨迹打印速度 (mm/min)
        /// </summary>
        public int? WipeTowerPrintSpeed { get; set; }
        /// <summary>
        /// Per its summary the unit is mm/min, so 3000 means 50 mm/s. The base value is nullable
        /// and starts null.
        /// </summary>
        public int? WipeTowerPrintSpeedOver { get; set; }
        /// <summary>
        /// InsetXFCalcOrder is an undocumented int with an Over twin. It starts at 0.
        /// </summary>
        public int InsetXFCalcOrder { get; set; }
        public int? InsetXFCalcOrderOver { get; set; }

        /// <summary>
        /// MustGenerateFiberPerimeters is a flag separate from GenerateFiberPerimeters, and both
        /// start false.
        /// </summary>
        public bool MustGenerateFiberPerimeters { get; set; }
        public bool? MustGenerateFiberPerimetersOver { get; set; }

        /// <summary>
        /// 塑料材料产生合适线宽的补偿系数，比如 0.9 ，0.95 ，1.05
        /// </summary>
        public double PlasticExtrusionCompensationRatio { get; set; } = 1;
        /// <summary>
        /// PlasticExtrusionCompensationRatio is one of only four initialized properties. A new
        /// instance holds 1, a neutral factor, while its twin is null.
        /// </summary>
        public double? PlasticExtrusionCompensationRatioOver { get; set; }
        /// <summary>
        /// The fiber ratio has no initializer, so a new instance holds 0 here next to the plastic
        /// ratio's 1.
        /// </summary>
        public double FiberExtrusionCompensationRatio { get; set; }
        public double? FiberExtrusionCompensationRatioOver { get; set; }
        /// <summary>
        /// 开启纤维封口首点指定功能
        /// </summary>
        public bool? EnableAdjustSeamStartPositionFiber { get; set; }
        /// <summary>
        /// 首点类型
        /// </summary>
        public int? SeamStartPositionTypeFiber { get; set; }
        /// <summary>
        /// 首点偏差（mm）
        /// </summary>
        public double? SeamStartPositionOffsetFiber { get; set; }
        /// <summary>
        /// 开启纤维封口位置点分布功能
        /// </summary>
        public bool? EnableAdjustSeamDistributionPositionFiber { get; set; }
        /// <summary>
        /// 分布位置类型
        /// </summary>
        public int? SeamDistributionPositionTypeFiber { get; set; }
        /// <summary>
        /// 分布位置偏差（mm）
        /// </summary>
        public double? SeamDistributionPositionOffsetFiber { get; set; }
        /// <summary>
        /// From here to the end of the class, the properties have no Over twin and no initializer.
        /// Each holds a single value that starts at 0, or false for the bool.
        /// </summary>
        public double SupportInterfaceEWMM { get; set; }
        public double SupportEWMM { get; set; }
        /// <summary>
        /// PutFiberSeamOnLongestEdgeEnd is a plain bool, separate from the nullable seam settings
        /// above, which also have no twins.
        /// </summary>
        public bool PutFiberSeamOnLongestEdgeEnd { get; set; }
        /// <summary>
        /// InfillFCellularEWMM and InsetXFEWMM sit alongside InfillFCellularEW and InsetXFEW as
        /// separate properties. This class does not compute one from the other.
        /// </summary>
        public double InfillFCellularEWMM { get; set; }
        public double InsetXFEWMM { get; set; }
        /// <summary>
        /// The four FiberFL values are independent doubles with no twins, all starting at 0.
        /// </summary>
        public double FiberFLExtrusionMultP { get; set; }
        public double FiberFLEWMM { get; set; }
        public double FiberFLThicknessMM { get; set; }
        public double FiberFLSpeedCoeff { get; set; }
        #endregion
    }
}
