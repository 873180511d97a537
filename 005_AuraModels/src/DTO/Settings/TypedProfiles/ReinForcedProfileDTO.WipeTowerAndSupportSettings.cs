namespace Aura.Models.DTO.Settings.TypedProfiles
{
    /// <summary>
    /// Typed Profile 的 Reinforced Part 分组 DTO
    /// </summary>
    /// <remarks>
    /// 每个参数都有主次，次参数覆盖主参数。
    /// </remarks>
    public partial record ReinForcedProfileDTO : ProfileBaseDTO
    {
        // region 支撑塔与擦料线
        /// <summary>
        /// 是否生成擦料塔
        /// </summary>
        public bool GenerateWipeTower { get; init; }
        /// <summary>
        /// 是否生成擦料塔 次参数
        /// </summary>
        public bool? GenerateWipeTowerOver { get; init; }
        /// <summary>
        /// 擦料塔位置 X 坐标
        /// </summary>
        public double WipeTowerPosX { get; init; }
        /// <summary>
        /// 擦料塔位置 X 坐标 次参数
        /// </summary>
        public double? WipeTowerPosXOver { get; init; }
        /// <summary>
        /// 擦料塔位置 Y 坐标
        /// </summary>
        public double WipeTowerPosY { get; init; }
        /// <summary>
        /// 擦料塔位置 Y 坐标 次参数
        /// </summary>
        public double? WipeTowerPosYOver { get; init; }
        /// <summary>
        /// 擦料塔宽度 (X)
        /// </summary>
        public double WipeTowerWidth { get; init; }
        /// <summary>
        /// 擦料塔宽度 (X) 次参数
        /// </summary>
        public double? WipeTowerWidthOver { get; init; }
        /// <summary>
        /// 擦料塔长度 (Y)
        /// </summary>
        public double WipeTowerLength { get; init; }
        /// <summary>
        /// 擦料塔长度 (Y) 次参数
        /// </summary>
        public double? WipeTowerLengthOver { get; init; }
        /// <summary>
        /// 擦料塔环数
        /// </summary>
        public int WipeTowerLoopsCount { get; init; }
        /// <summary>
        /// 擦料塔环数次参数
        /// </summary>
        public int? WipeTowerLoopsCountOver { get; init; }
        /// <summary>
        /// 擦料塔底部额外环数
        /// </summary>
        public int WipeTowerBrimLoopsCount { get; init; }
        /// <summary>
        /// 擦料塔底部额外环数 次参数
        /// </summary>
        public int? WipeTowerBrimLoopsCountOver { get; init; }
        /// <summary>
        /// 侧壁支撑楼层数量
        /// </summary>
        public int InfillSTopLayerCount { get; init; }
        /// <summary>
        /// 侧壁支撑楼层数量 次参数
        /// </summary>
        public int? InfillSTopLayerCountOver { get; init; }
        /// <summary>
        /// 侧壁支撑回填楼层数量
        /// </summary>
        public int InfillSBottomLayerCount { get; init; }
        /// <summary>
        /// 侧壁支撑回填楼层数量 次参数
        /// </summary>
        public int? InfillSBottomLayerCountOver { get; init; }
        /// <summary>
        /// 当前树形支撑样式
        /// </summary>
        public int? CurrentTreeSupportStyle { get; init; }
        /// <summary>
        /// 当前树形支撑样式 次参数
        /// </summary>
        public int? CurrentTreeSupportStyleOver { get; init; }
        /// <summary>
        /// 支撑类型
        /// </summary>
        public int? SupportType { get; init; }
        /// <summary>
        /// 支撑类型 次参数
        /// </summary>
        public int? SupportTypeOver { get; init; }
        /// <summary>
        /// 当前支撑类型
        /// </summary>
        public int? CurrentSupportType { get; init; }
        /// <summary>
        /// 当前支撑类型 次参数
        /// </summary>
        public int? CurrentSupportTypeOver { get; init; }
        /// <summary>
        /// 当前普通支撑样式
        /// </summary>
        public int? CurrentNormalSupportStyle { get; init; }
        /// <summary>
        /// 当前普通支撑样式 次参数
        /// </summary>
        public int? CurrentNormalSupportStyleOver { get; init; }
        /// <summary>
        /// 树形支撑阈值角度
        /// </summary>
        public int? TreeSupportThresholdAngle { get; init; }
        /// <summary>
        /// 树形支撑阈值角度 次参数
        /// </summary>
        public int? TreeSupportThresholdAngleOver { get; init; }
        /// <summary>
        /// 树形支撑分支距离
        /// </summary>
        public double? TreeSupportBranchDistance { get; init; }
        /// <summary>
        /// 树形支撑分支距离 次参数
        /// </summary>
        public double? TreeSupportBranchDistanceOver { get; init; }
        /// <summary>
        /// 树形支撑分支直径
        /// </summary>
        public double? TreeSupportBranchDiameter { get; init; }
        /// <summary>
        /// 树形支撑分支直径 次参数
        /// </summary>
        public double? TreeSupportBranchDiameterOver { get; init; }
        /// <summary>
        /// 树形支撑分支角度
        /// </summary>
        public double? TreeSupportBranchAngle { get; init; }
        /// <summary>
        /// 树形支撑分支角度 次参数
        /// </summary>
        public double? TreeSupportBranchAngleOver { get; init; }
        /// <summary>
        /// 树形支撑分支直径角度
        /// </summary>
        public double? TreeSupportBranchDiameterAngle { get; init; }
        /// <summary>
        /// 树形支撑分支直径角度 次参数
        /// </summary>
        public double? TreeSupportBranchDiameterAngleOver { get; init; }
        /// <summary>
        /// 树形支撑 XY 间距
        /// </summary>
        public double TreeSupportXYDistance { get; init; }
        /// <summary>
        /// 树形支撑 XY 间距 次参数
        /// </summary>
        public double? TreeSupportXYDistanceOver { get; init; }
        /// <summary>
        /// 树支撑自动边缘环
        /// </summary>
        public bool TreeSupportAutoBrim { get; init; }
        /// <summary>
        /// 树支撑自动边缘环 次参数
        /// </summary>
        public bool? TreeSupportAutoBrimOver { get; init; }
        /// <summary>
        /// 经典支撑自动边缘环
        /// </summary>
        public bool ClassicSupportAutoBrim { get; init; }
        /// <summary>
        /// 经典支撑自动边缘环 次参数
        /// </summary>
        public bool? ClassicSupportAutoBrimOver { get; init; }
        /// <summary>
        /// 树形支撑边缘环宽度
        /// </summary>
        public double TreeSupportBrimWidth { get; init; }
        /// <summary>
        /// 经典支撑边缘环宽度
        /// </summary>
        public double ClassicSupportBrimWidth { get; init; }
        /// <summary>
        /// 树形支撑边缘环宽度 次参数
        /// </summary>
        public double? TreeSupportBrimWidthOver { get; init; }
        /// <summary>
        /// 经典支撑边缘环宽度 次参数
        /// </summary>
        public double? ClassicSupportBrimWidthOver { get; init; }
        /// <summary>
        /// 树形支撑顶部 Z 距离
        /// </summary>
        public double TreeSupportTopZDistance { get; init; }
        /// <summary>
        /// 树形支撑顶部 Z 距离 次参数
        /// </summary>
        public double? TreeSupportTopZDistanceOver { get; init; }
        /// <summary>
        /// 树形支撑底部 Z 距离
        /// </summary>
        public double TreeSupportBottomZDistance { get; init; }
        /// <summary>
        /// 树形支撑底部 Z 距离 次参数
        /// </summary>
        public double? TreeSupportBottomZDistanceOver { get; init; }
        /// <summary>
        /// 树形支撑启用独立层高
        /// </summary>
        public bool TreeSupportUseIndependentLayerHeight { get; init; }
        /// <summary>
        /// 树形支撑启用独立层高 次参数
        /// </summary>
        public bool? TreeSupportUseIndependentLayerHeightOver { get; init; }
        /// <summary>
        /// 树形支撑最小层高
        /// </summary>
        public double TreeSupportMinLayerHeight { get; init; }
        /// <summary>
        /// 树形支撑最小层高 次参数
        /// </summary>
        public double? TreeSupportMinLayerHeightOver { get; init; }
        /// <summary>
        /// 树形支撑最大层高
        /// </summary>
        public double TreeSupportMaxLayerHeight { get; init; }
        /// <summary>
        /// 树形支撑最大层高 次参数
        /// </summary>
        public double? TreeSupportMaxLayerHeightOver { get; init; }
        /// <summary>
        /// 树形支撑接口填充角度
        /// </summary>
        public double TreeSupportInterfaceFillAngle { get; init; }
        /// <summary>
        /// 树形支撑接口填充角度 次参数
        /// </summary>
        public double? TreeSupportInterfaceFillAngleOver { get; init; }
        /// <summary>
        /// 树形支撑接口填充角度步长
        /// </summary>
        public double TreeSupportInterfaceFillAngleStep { get; init; }
        /// <summary>
        /// 树形支撑接口填充角度步长 次参数
        /// </summary>
        public double? TreeSupportInterfaceFillAngleStepOver { get; init; }
        /// <summary>
        /// 树形支撑主体填充类型
        /// </summary>
        public int TreeSupportBodyInfillType { get; init; }
        /// <summary>
        /// 树形支撑主体填充类型 次参数
        /// </summary>
        public int? TreeSupportBodyInfillTypeOver { get; init; }
        /// <summary>
        /// 树形支撑混合模式普通填充类型
        /// </summary>
        public int TreeSupportHybridNormalFillType { get; init; }
        /// <summary>
        /// 树形支撑混合模式普通填充类型 次参数
        /// </summary>
        public int? TreeSupportHybridNormalFillTypeOver { get; init; }
        /// <summary>
        /// 树形支撑主体填充密度
        /// </summary>
        public int TreeSupportBodyFillDensity { get; init; }
        /// <summary>
        /// 树形支撑主体填充密度 次参数
        /// </summary>
        public int? TreeSupportBodyFillDensityOver { get; init; }
        /// <summary>
        /// 树形支撑主体填充角度
        /// </summary>
        public double TreeSupportBodyFillAngle { get; init; }
        /// <summary>
        /// 树形支撑主体填充角度 次参数
        /// </summary>
        public double? TreeSupportBodyFillAngleOver { get; init; }
        /// <summary>
        /// 树形支撑主体填充角度步长
        /// </summary>
        public double TreeSupportBodyFillAngleStep { get; init; }
        /// <summary>
        /// 树形支撑主体填充角度步长 次参数
        /// </summary>
        public double? TreeSupportBodyFillAngleStepOver { get; init; }
        /// <summary>
        /// 树形支撑墙数量
        /// </summary>
        public int TreeSupportWallCount { get; init; }
        /// <summary>
        /// 树形支撑墙数量 次参数
        /// </summary>
        public int? TreeSupportWallCountOver { get; init; }
        /// <summary>
        /// 树形支撑混合模式支撑感知
        /// </summary>
        public int TreeSupportMode { get; init; }
        /// <summary>
        /// 树形支撑混合模式支撑感知 次参数
        /// </summary>
        public int? TreeSupportModeOver { get; init; }
        /// <summary>
        /// 树形支撑二次生成至关重要区域
        /// </summary>
        public bool TreeSupportCriticalRegionsOnly { get; init; }
        /// <summary>
        /// 树形支撑二次生成至关重要区域 次参数
        /// </summary>
        public bool? TreeSupportCriticalRegionsOnlyOver { get; init; }
        /// <summary>
        /// 树形支撑移除小型悬垂物
        /// </summary>
        public bool TreeSupportRemoveSmallOverhangs { get; init; }
        /// <summary>
        /// 树形支撑移除小型悬垂物 次参数
        /// </summary>
        public bool? TreeSupportRemoveSmallOverhangsOver { get; init; }
        /// <summary>
        /// 有机树形支撑分支角度
        /// </summary>
        public double OrganicTreeSupportBranchAngle { get; init; }
        /// <summary>
        /// 有机树形支撑分支角度 次参数
        /// </summary>
        public double? OrganicTreeSupportBranchAngleOver { get; init; }
        /// <summary>
        /// 有机树形支撑首选分支角度
        /// </summary>
        public double OrganicTreeSupportPreferredBranchAngle { get; init; }
        /// <summary>
        /// 有机树形支撑首选分支角度 次参数
        /// </summary>
        public double? OrganicTreeSupportPreferredBranchAngleOver { get; init; }
        /// <summary>
        /// 有机树形支撑分支距离
        /// </summary>
        public double OrganicTreeSupportBranchDistance { get; init; }
        /// <summary>
        /// 有机树形支撑分支距离 次参数
        /// </summary>
        public double? OrganicTreeSupportBranchDistanceOver { get; init; }
        /// <summary>
        /// 有机树形支撑分支直径
        /// </summary>
        public double OrganicTreeSupportBranchDiameter { get; init; }
        /// <summary>
        /// 有机树形支撑分支直径 次参数
        /// </summary>
        public double? OrganicTreeSupportBranchDiameterOver { get; init; }
        /// <summary>
        /// 有机树形支撑尖端直径
        /// </summary>
        public double OrganicTreeSupportTipDiameter { get; init; }
        /// <summary>
        /// 有机树形支撑尖端直径 次参数
        /// </summary>
        public double? OrganicTreeSupportTipDiameterOver { get; init; }
        /// <summary>
        /// 有机树形支撑顶部密度
        /// </summary>
        public int OrganicTreeSupportTopDensity { get; init; }
        /// <summary>
        /// 有机树形支撑顶部密度 次参数
        /// </summary>
        public int? OrganicTreeSupportTopDensityOver { get; init; }
        /// <summary>
        /// 擦料塔打印速度
        /// </summary>
        public int? WipeTowerPrintSpeed { get; init; }
        /// <summary>
        /// 擦料塔打印速度 次参数
        /// </summary>
        public int? WipeTowerPrintSpeedOver { get; init; }
        /// <summary>
        /// 内壁/加强件计算顺序
        /// </summary>
        public int InsetXFCalcOrder { get; init; }
        /// <summary>
        /// 内壁/加强件计算顺序 次参数
        /// </summary>
        public int? InsetXFCalcOrderOver { get; init; }
        /// <summary>
        /// 是否生成纤维内壁
        /// </summary>
        public bool MustGenerateFiberPerimeters { get; init; }
        /// <summary>
        /// 是否生成纤维内壁 次参数
        /// </summary>
        public bool? MustGenerateFiberPerimetersOver { get; init; }
        /// <summary>
        /// 启用圆弧拟合
        /// </summary>
        public bool EnableArcFitting { get; init; }
        /// <summary>
        /// 启用圆弧拟合 次参数
        /// </summary>
        public bool? EnableArcFittingOver { get; init; }
        /// <summary>
        /// 是否是螺旋花瓶模式
        /// </summary>
        public bool IsSpiralVase { get; init; }
        /// <summary>
        /// 是否是螺旋花瓶模式 次参数
        /// </summary>
        public bool? IsSpiralVaseOver { get; init; }
        /// <summary>
        /// 预备线长度
        /// </summary>
        public double PrimingLineLength { get; init; }
        /// <summary>
        /// 预备线长度 次参数
        /// </summary>
        public double? PrimingLineLengthOver { get; init; }
        /// <summary>
        /// 预备线中心 X 坐标
        /// </summary>
        public double PrimingLineCenterPosX { get; init; }
        /// <summary>
        /// 预备线中心 X 坐标 次参数
        /// </summary>
        public double? PrimingLineCenterPosXOver { get; init; }
        /// <summary>
        /// 预备线中心 Y 坐标
        /// </summary>
        public double PrimingLineCenterPosY { get; init; }
        /// <summary>
        /// 预备线中心 Y 坐标 次参数
        /// </summary>
        public double? PrimingLineCenterPosYOver { get; init; }
        /// <summary>
        /// 预备线宽度
        /// </summary>
        public double PrimingLineWidth { get; init; }
        /// <summary>
        /// 预备线宽度 次参数
        /// </summary>
        public double? PrimingLineWidthOver { get; init; }
        /// <summary>
        /// 预备线高度
        /// </summary>
        public double PrimingLineHeight { get; init; }
        /// <summary>
        /// 预备线高度 次参数
        /// </summary>
        public double? PrimingLineHeightOver { get; init; }
        /// <summary>
        /// 实心填充延伸比例 (相对外壁迭加线宽)
        /// </summary>
        public double InfillExtendIntoPerimeterRatioPlasticSolid { get; init; }
        /// <summary>
        /// 实心填充延伸比例 (相对外壁迭加线宽) 次参数
        /// </summary>
        public double? InfillExtendIntoPerimeterRatioPlasticSolidOver { get; init; }
        /// <summary>
        /// 非实心填充延伸比例 (相对外壁迭加线宽)
        /// </summary>
        public double InfillExtendIntoPerimeterRatioPlasticCellular { get; init; }
        /// <summary>
        /// 非实心填充延伸比例 (相对外壁迭加线宽) 次参数
        /// </summary>
        public double? InfillExtendIntoPerimeterRatioPlasticCellularOver { get; init; }
        /// <summary>
        /// 塑料挤出补偿比例
        /// </summary>
        public double PlasticExtrusionCompensationRatio { get; init; }
        /// <summary>
        /// 塑料挤出补偿比例 次参数
        /// </summary>
        public double? PlasticExtrusionCompensationRatioOver { get; init; }
        /// <summary>
        /// 纤维挤出补偿比例
        /// </summary>
        public double FiberExtrusionCompensationRatio { get; init; }
        /// <summary>
        /// 纤维挤出补偿比例 次参数
        /// </summary>
        public double? FiberExtrusionCompensationRatioOver { get; init; }
        /// <summary>
        /// 是否调整接缝起始位置
        /// </summary>
        public bool? EnableAdjustSeamStartPositionPlastic { get; init; }
        /// <summary>
        /// 接缝起始位置类型
        /// </summary>
        public int? SeamStartPositionTypePlastic { get; init; }
        /// <summary>
        /// 围绕最近点接缝起始位置偏移量 (>0)
        /// </summary>
        public double? SeamStartPositionOffsetPlastic { get; init; }
        /// <summary>
        /// 是否启用调整接缝分布位置
        /// </summary>
        public bool? EnableAdjustSeamDistributionPositionPlastic { get; init; }
        /// <summary>
        /// 接缝分布位置类型
        /// </summary>
        public int? SeamDistributionPositionTypePlastic { get; init; }
        // endregion 支撑塔与擦料线
    }
}
