using Aura2.Aura.Models.Enums;

namespace Aura.Models.DTO.Settings.TypedProfiles
{
    public partial record SpeedyProfileDTO : ProfileBaseDTO
    {
        #region Gap Fill Setting
        /// <summary>
        /// Gets or Sets GapFillEnabled
        /// </summary>
        public required bool GapFillEnabled { get; init; }

        /// <summary>
        /// Gets or Sets GapFillEnabledOver
        /// </summary>
        public required bool? GapFillEnabledOver { get; init; }

        /// <summary>
        /// Gets or Sets GapFillFlowRatio
        /// </summary>
        public required double GapFillFlowRatio { get; init; }

        /// <summary>
        /// Gets or Sets GapFillFlowRatioOver
        /// </summary>
        public required double? GapFillFlowRatioOver { get; init; }

        /// <summary>
        /// Gets or Sets GapFillWidthTransitionTolerance
        /// </summary>
        public required double GapFillWidthTransitionTolerance { get; init; }

        /// <summary>
        /// Gets or Sets GapFillWidthTransitionToleranceOver
        /// </summary>
        public required double? GapFillWidthTransitionToleranceOver { get; init; }

        /// <summary>
        /// Gets or Sets GapFillMinLength
        /// </summary>
        public required double GapFillMinLength { get; init; }

        /// <summary>
        /// Gets or Sets GapFillMinLengthOver
        /// </summary>
        public required double? GapFillMinLengthOver { get; init; }

        /// <summary>
        /// Gets or Sets GapFillSpeed
        /// </summary>
        public required int GapFillSpeed { get; init; }

        /// <summary>
        /// Gets or Sets GapFillSpeedOver
        /// </summary>
        public required int? GapFillSpeedOver { get; init; }
        #endregion

        #region Wall Transitions
        /// <summary>
        /// Gets or Sets WallTransitioningThresholdAngle
        /// </summary>
        public required double WallTransitioningThresholdAngle { get; init; }

        /// <summary>
        /// Gets or Sets WallTransitioningThresholdAngleOver
        /// </summary>
        public required double? WallTransitioningThresholdAngleOver { get; init; }

        /// <summary>
        /// Gets or Sets WallTransitioningFilterMargin
        /// </summary>
        public required double WallTransitioningFilterMargin { get; init; }

        /// <summary>
        /// Gets or Sets WallTransitioningFilterMarginOver
        /// </summary>
        public required double? WallTransitioningFilterMarginOver { get; init; }

        /// <summary>
        /// Gets or Sets WallTransitionLength
        /// </summary>
        public required double WallTransitionLength { get; init; }

        /// <summary>
        /// Gets or Sets WallTransitionLengthOver
        /// </summary>
        public required double? WallTransitionLengthOver { get; init; }

        /// <summary>
        /// Gets or Sets WallDistributionCount
        /// </summary>
        public required int WallDistributionCount { get; init; }

        /// <summary>
        /// Gets or Sets WallDistributionCountOver
        /// </summary>
        public required int? WallDistributionCountOver { get; init; }

        /// <summary>
        /// Gets or Sets MinimumWallWidth
        /// </summary>
        public required double MinimumWallWidth { get; init; }

        /// <summary>
        /// Gets or Sets MinimumWallWidthOver
        /// </summary>
        public required double? MinimumWallWidthOver { get; init; }

        /// <summary>
        /// Gets or Sets MinimumFeatureSize
        /// </summary>
        public required double MinimumFeatureSize { get; init; }

        /// <summary>
        /// Gets or Sets MinimumFeatureSizeOver
        /// </summary>
        public required double? MinimumFeatureSizeOver { get; init; }
        #endregion

        #region Wall Generator & External Brim
        /// <summary>
        /// Gets or Sets UseClassicWallGenerator
        /// </summary>
        public required bool UseClassicWallGenerator { get; init; }

        /// <summary>
        /// Gets or Sets UseClassicWallGeneratorOver
        /// </summary>
        public required bool? UseClassicWallGeneratorOver { get; init; }

        /// <summary>
        /// Gets or Sets GenerateBrim
        /// </summary>
        public required bool GenerateBrim { get; init; }

        /// <summary>
        /// Gets or Sets GenerateBrimOver
        /// </summary>
        public required bool? GenerateBrimOver { get; init; }

        /// <summary>
        /// Gets or Sets GenerateBrimInHoles
        /// </summary>
        public required bool GenerateBrimInHoles { get; init; }

        /// <summary>
        /// Gets or Sets GenerateBrimInHolesOver
        /// </summary>
        public required bool? GenerateBrimInHolesOver { get; init; }

        /// <summary>
        /// Gets or Sets BrimEWCoeff
        /// </summary>
        public required double BrimEWCoeff { get; init; }

        /// <summary>
        /// Gets or Sets BrimEWCoeffOver
        /// </summary>
        public required double? BrimEWCoeffOver { get; init; }

        /// <summary>
        /// Gets or Sets BrimExtrusionMultP
        /// </summary>
        public required double BrimExtrusionMultP { get; init; }

        /// <summary>
        /// Gets or Sets BrimExtrusionMultPOver
        /// </summary>
        public required double? BrimExtrusionMultPOver { get; init; }

        /// <summary>
        /// Gets or Sets BrimLoops
        /// </summary>
        public required int BrimLoops { get; init; }

        /// <summary>
        /// Gets or Sets BrimLoopsOver
        /// </summary>
        public required int? BrimLoopsOver { get; init; }

        /// <summary>
        /// Gets or Sets BrimDistanceToPart
        /// </summary>
        public required double BrimDistanceToPart { get; init; }

        /// <summary>
        /// Gets or Sets BrimDistanceToPartOver
        /// </summary>
        public required double? BrimDistanceToPartOver { get; init; }
        #endregion

        #region P Cellular Infill
        /// <summary>
        /// Gets or Sets InfillPCellularExtrusionMultP
        /// </summary>
        public required double InfillPCellularExtrusionMultP { get; init; }

        /// <summary>
        /// Gets or Sets InfillPCellularExtrusionMultPOver
        /// </summary>
        public required double? InfillPCellularExtrusionMultPOver { get; init; }

        /// <summary>
        /// Gets or Sets InfillPCellularEWCoeff
        /// </summary>
        public required double InfillPCellularEWCoeff { get; init; }

        /// <summary>
        /// Gets or Sets InfillPCellularEWCoeffOver
        /// </summary>
        public required double? InfillPCellularEWCoeffOver { get; init; }

        /// <summary>
        /// Gets or Sets InfillPCellularFillType
        /// </summary>
        public required InfillType InfillPCellularFillType { get; init; }

        /// <summary>
        /// Gets or Sets InfillPCellularFillTypeOver
        /// </summary>
        public required InfillType? InfillPCellularFillTypeOver { get; init; }

        /// <summary>
        /// Gets or Sets InfillPCellularFillDensity
        /// </summary>
        public required int InfillPCellularFillDensity { get; init; }

        /// <summary>
        /// Gets or Sets InfillPCellularFillDensityOver
        /// </summary>
        public required int? InfillPCellularFillDensityOver { get; init; }

        /// <summary>
        /// Gets or Sets InfillPCellularMultiLineCount
        /// </summary>
        public required int InfillPCellularMultiLineCount { get; init; }

        /// <summary>
        /// Gets or Sets InfillPCellularAnchorLengthMM
        /// </summary>
        public required double InfillPCellularAnchorLengthMM { get; init; }

        /// <summary>
        /// Gets or Sets InfillPCellularAnchorMaximumLengthMM
        /// </summary>
        public required double InfillPCellularAnchorMaximumLengthMM { get; init; }

        /// <summary>
        /// Gets or Sets InfillPLateralGridAngle1Degree
        /// </summary>
        public required double InfillPLateralGridAngle1Degree { get; init; }

        /// <summary>
        /// Gets or Sets InfillPLateralGridAngle1DegreeOver
        /// </summary>
        public required double? InfillPLateralGridAngle1DegreeOver { get; init; }

        /// <summary>
        /// Gets or Sets InfillPLateralGridAngle2Degree
        /// </summary>
        public required double InfillPLateralGridAngle2Degree { get; init; }

        /// <summary>
        /// Gets or Sets InfillPLateralGridAngle2DegreeOver
        /// </summary>
        public required double? InfillPLateralGridAngle2DegreeOver { get; init; }

        /// <summary>
        /// Gets or Sets InfillPLateralTrianglesSideAngleDegree
        /// </summary>
        public required double InfillPLateralTrianglesSideAngleDegree { get; init; }

        /// <summary>
        /// Gets or Sets InfillPLateralTrianglesSideAngleDegreeOver
        /// </summary>
        public required double? InfillPLateralTrianglesSideAngleDegreeOver { get; init; }

        /// <summary>
        /// Gets or Sets InfillPLateralHoneycombOverhangAngleDegree
        /// </summary>
        public required double InfillPLateralHoneycombOverhangAngleDegree { get; init; }

        /// <summary>
        /// Gets or Sets InfillPLateralHoneycombOverhangAngleDegreeOver
        /// </summary>
        public required double? InfillPLateralHoneycombOverhangAngleDegreeOver { get; init; }

        /// <summary>
        /// Gets or Sets InfillPOctahedralCellsSideAngleDegree
        /// </summary>
        public required double InfillPOctahedralCellsSideAngleDegree { get; init; }

        /// <summary>
        /// Gets or Sets InfillPOctahedralCellsSideAngleDegreeOver
        /// </summary>
        public required double? InfillPOctahedralCellsSideAngleDegreeOver { get; init; }

        /// <summary>
        /// Gets or Sets InfillPOctahedralCellsMinLayerOverlapPercent
        /// </summary>
        public required double InfillPOctahedralCellsMinLayerOverlapPercent { get; init; }

        /// <summary>
        /// Gets or Sets InfillPOctahedralCellsMinLayerOverlapPercentOver
        /// </summary>
        public required double? InfillPOctahedralCellsMinLayerOverlapPercentOver { get; init; }

        /// <summary>
        /// Gets or Sets InfillPCuboidalCellsHeightRatio
        /// </summary>
        public required double InfillPCuboidalCellsHeightRatio { get; init; }

        /// <summary>
        /// Gets or Sets InfillPCuboidalCellsHeightRatioOver
        /// </summary>
        public required double? InfillPCuboidalCellsHeightRatioOver { get; init; }

        /// <summary>
        /// Gets or Sets InfillPCellularFillAngle
        /// </summary>
        public required double InfillPCellularFillAngle { get; init; }

        /// <summary>
        /// Gets or Sets InfillPCellularFillAngleOver
        /// </summary>
        public required double? InfillPCellularFillAngleOver { get; init; }

        /// <summary>
        /// Gets or Sets InfillPCellularFillAngleStep
        /// </summary>
        public required double InfillPCellularFillAngleStep { get; init; }

        /// <summary>
        /// Gets or Sets InfillPCellularFillAngleStepOver
        /// </summary>
        public required double? InfillPCellularFillAngleStepOver { get; init; }

        /// <summary>
        /// Gets or Sets InfillPCellularSpeed
        /// </summary>
        public required int InfillPCellularSpeed { get; init; }

        /// <summary>
        /// Gets or Sets InfillPCellularSpeedOver
        /// </summary>
        public required int? InfillPCellularSpeedOver { get; init; }
        #endregion

        #region Perimeter Settings
        /// <summary>
        /// Gets or Sets Inset0PrintOrder
        /// </summary>
        public required int Inset0PrintOrder { get; init; }

        /// <summary>
        /// Gets or Sets Inset0ExtrusionMultP
        /// </summary>
        public required double Inset0ExtrusionMultP { get; init; }

        /// <summary>
        /// Gets or Sets Inset0ExtrusionMultPOver
        /// </summary>
        public required double? Inset0ExtrusionMultPOver { get; init; }

        /// <summary>
        /// Gets or Sets Inset0EWCoeff
        /// </summary>
        public required double Inset0EWCoeff { get; init; }

        /// <summary>
        /// Gets or Sets Inset0EWCoeffOver
        /// </summary>
        public required double? Inset0EWCoeffOver { get; init; }

        /// <summary>
        /// Gets or Sets Inset0Count
        /// </summary>
        public required int Inset0Count { get; init; }

        /// <summary>
        /// Gets or Sets Inset0CountOver
        /// </summary>
        public required int? Inset0CountOver { get; init; }

        /// <summary>
        /// Gets or Sets Inset0Speed
        /// </summary>
        public required int Inset0Speed { get; init; }

        /// <summary>
        /// Gets or Sets Inset0SpeedOver
        /// </summary>
        public required int? Inset0SpeedOver { get; init; }

        /// <summary>
        /// Gets or Sets OuterContourExpansion
        /// </summary>
        public required double OuterContourExpansion { get; init; }

        /// <summary>
        /// Gets or Sets OuterContourExpansionOver
        /// </summary>
        public required double? OuterContourExpansionOver { get; init; }

        /// <summary>
        /// Gets or Sets HolesExpansion
        /// </summary>
        public required double HolesExpansion { get; init; }

        /// <summary>
        /// Gets or Sets HolesExpansionOver
        /// </summary>
        public required double? HolesExpansionOver { get; init; }
        #endregion

        #region First Layer
        /// <summary>
        /// Gets or Sets FLExtrusionMultP
        /// </summary>
        public required double FLExtrusionMultP { get; init; }

        /// <summary>
        /// Gets or Sets FLExtrusionMultPOver
        /// </summary>
        public required double? FLExtrusionMultPOver { get; init; }

        /// <summary>
        /// Gets or Sets FlewCoeff
        /// </summary>
        public required double FlewCoeff { get; init; }

        /// <summary>
        /// Gets or Sets FlewCoeffOver
        /// </summary>
        public required double? FlewCoeffOver { get; init; }

        /// <summary>
        /// Gets or Sets FLThickness
        /// </summary>
        public required double FLThickness { get; init; }

        /// <summary>
        /// Gets or Sets FLThicknessOver
        /// </summary>
        public required double? FLThicknessOver { get; init; }

        /// <summary>
        /// Gets or Sets FLSpeed
        /// </summary>
        public required int FLSpeed { get; init; }

        /// <summary>
        /// Gets or Sets FLSpeedOver
        /// </summary>
        public required int? FLSpeedOver { get; init; }
        #endregion

        #region Support Interface
        /// <summary>
        /// Gets or Sets GenerateSupportTopInterface
        /// </summary>
        public required bool GenerateSupportTopInterface { get; init; }

        /// <summary>
        /// Gets or Sets GenerateSupportTopInterfaceOver
        /// </summary>
        public required bool? GenerateSupportTopInterfaceOver { get; init; }

        /// <summary>
        /// Gets or Sets GenerateSupportBottomInterface
        /// </summary>
        public required bool GenerateSupportBottomInterface { get; init; }

        /// <summary>
        /// Gets or Sets GenerateSupportBottomInterfaceOver
        /// </summary>
        public required bool? GenerateSupportBottomInterfaceOver { get; init; }

        /// <summary>
        /// Gets or Sets SupportTopInterfaceLayerCount
        /// </summary>
        public required int SupportTopInterfaceLayerCount { get; init; }

        /// <summary>
        /// Gets or Sets SupportTopInterfaceLayerCountOver
        /// </summary>
        public required int? SupportTopInterfaceLayerCountOver { get; init; }

        /// <summary>
        /// Gets or Sets SupportBottomInterfaceLayerCount
        /// </summary>
        public required int SupportBottomInterfaceLayerCount { get; init; }

        /// <summary>
        /// Gets or Sets SupportBottomInterfaceLayerCountOver
        /// </summary>
        public required int? SupportBottomInterfaceLayerCountOver { get; init; }

        /// <summary>
        /// Gets or Sets SupportInterfaceExtrusionMultrP
        /// </summary>
        public required double SupportInterfaceExtrusionMultrP { get; init; }

        /// <summary>
        /// Gets or Sets SupportInterfaceExtrusionMultrPOver
        /// </summary>
        public required double? SupportInterfaceExtrusionMultrPOver { get; init; }

        /// <summary>
        /// Gets or Sets SupportInterfaceShellLoopsCount
        /// </summary>
        public required int SupportInterfaceShellLoopsCount { get; init; }

        /// <summary>
        /// Gets or Sets SupportInterfaceShellLoopsCountOver
        /// </summary>
        public required int? SupportInterfaceShellLoopsCountOver { get; init; }

        /// <summary>
        /// Gets or Sets SupportInterfaceEWCoeff
        /// </summary>
        public required double SupportInterfaceEWCoeff { get; init; }

        /// <summary>
        /// Gets or Sets SupportInterfaceEWCoeffOver
        /// </summary>
        public required double? SupportInterfaceEWCoeffOver { get; init; }

        /// <summary>
        /// Gets or Sets SupportInterfaceFillDensity
        /// </summary>
        public required int SupportInterfaceFillDensity { get; init; }

        /// <summary>
        /// Gets or Sets SupportInterfaceFillDensityOver
        /// </summary>
        public required int? SupportInterfaceFillDensityOver { get; init; }

        /// <summary>
        /// Gets or Sets SupportInterfaceSpeed
        /// </summary>
        public required int SupportInterfaceSpeed { get; init; }

        /// <summary>
        /// Gets or Sets SupportInterfaceSpeedOver
        /// </summary>
        public required int? SupportInterfaceSpeedOver { get; init; }

        /// <summary>
        /// Gets or Sets TreeInterfaceSupportInfillType
        /// </summary>
        public required TreeInterfaceSupportInfillType TreeInterfaceSupportInfillType { get; init; }

        /// <summary>
        /// Gets or Sets TreeInterfaceSupportInfillTypeOver
        /// </summary>
        public required TreeInterfaceSupportInfillType? TreeInterfaceSupportInfillTypeOver { get; init; }
        #endregion

        #region Retraction settings
        /// <summary>
        /// Gets or Sets DoZHop
        /// </summary>
        public required bool DoZHop { get; init; }

        /// <summary>
        /// Gets or Sets DoZHopOver
        /// </summary>
        public required bool? DoZHopOver { get; init; }

        /// <summary>
        /// Gets or Sets DoAvoidCrossingPerimeters
        /// </summary>
        public required bool DoAvoidCrossingPerimeters { get; init; }

        /// <summary>
        /// Gets or Sets DoAvoidCrossingPerimetersOver
        /// </summary>
        public required bool? DoAvoidCrossingPerimetersOver { get; init; }

        /// <summary>
        /// Gets or Sets AvoidCrossingInnerOffsetCoeff
        /// </summary>
        public required double AvoidCrossingInnerOffsetCoeff { get; init; }

        /// <summary>
        /// Gets or Sets AvoidCrossingInnerOffsetCoeffOver
        /// </summary>
        public required double? AvoidCrossingInnerOffsetCoeffOver { get; init; }

        /// <summary>
        /// Gets or Sets AvoidCrossingOuterOffsetCoeff
        /// </summary>
        public required double AvoidCrossingOuterOffsetCoeff { get; init; }

        /// <summary>
        /// Gets or Sets AvoidCrossingOuterOffsetCoeffOver
        /// </summary>
        public required double? AvoidCrossingOuterOffsetCoeffOver { get; init; }

        /// <summary>
        /// Gets or Sets DoRetractOnlyWhenCrossingPerimeters
        /// </summary>
        public required bool DoRetractOnlyWhenCrossingPerimeters { get; init; }

        /// <summary>
        /// Gets or Sets DoRetractOnlyWhenCrossingPerimetersOver
        /// </summary>
        public required bool? DoRetractOnlyWhenCrossingPerimetersOver { get; init; }

        /// <summary>
        /// Gets or Sets DoRetractOnLayerChange
        /// </summary>
        public required bool DoRetractOnLayerChange { get; init; }

        /// <summary>
        /// Gets or Sets DoRetractOnLayerChangeOver
        /// </summary>
        public required bool? DoRetractOnLayerChangeOver { get; init; }

        /// <summary>
        /// Gets or Sets DoCoastAtEnd
        /// </summary>
        public required bool DoCoastAtEnd { get; init; }

        /// <summary>
        /// Gets or Sets DoCoastAtEndOver
        /// </summary>
        public required bool? DoCoastAtEndOver { get; init; }

        /// <summary>
        /// Gets or Sets DoWipeNozzle
        /// </summary>
        public required bool DoWipeNozzle { get; init; }
        #endregion
    }
}
