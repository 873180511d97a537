using Aura2.Aura.Models.Enums;
using Aura2.SettingsDB.Enums;

namespace Aura.Models.DTO.Settings.TypedProfiles
{
    /// <summary>
    /// The storage names that the default constructor of this record
    /// (TypedProfiles.Generated.cs) uses, bound in declaration order to the settings of the
    /// other pieces (SpeedyProfileDTO.WallBrimAndInfillSettings, .OverhangSkirtAndSkinSettings and .SeamSkinAndBridgeSettings; .SupportBrimAndFeatures declares its own) that they store.
    /// </summary>
    public partial record SpeedyProfileDTO
    {
        private bool crm { get => GapFillEnabled; init => GapFillEnabled = value; }
        private double cro { get => GapFillFlowRatio; init => GapFillFlowRatio = value; }
        private double crq { get => GapFillWidthTransitionTolerance; init => GapFillWidthTransitionTolerance = value; }
        private int cru { get => GapFillSpeed; init => GapFillSpeed = value; }
        private double crw { get => WallTransitioningThresholdAngle; init => WallTransitioningThresholdAngle = value; }
        private double cry { get => WallTransitioningFilterMargin; init => WallTransitioningFilterMargin = value; }
        private double csa { get => WallTransitionLength; init => WallTransitionLength = value; }
        private int csc { get => WallDistributionCount; init => WallDistributionCount = value; }
        private double cse { get => MinimumWallWidth; init => MinimumWallWidth = value; }
        private double csg { get => MinimumFeatureSize; init => MinimumFeatureSize = value; }
        private bool csi { get => UseClassicWallGenerator; init => UseClassicWallGenerator = value; }
        private int cte { get => InfillPCellularMultiLineCount; init => InfillPCellularMultiLineCount = value; }
        private double ctf { get => InfillPCellularAnchorLengthMM; init => InfillPCellularAnchorLengthMM = value; }
        private double ctg { get => InfillPCellularAnchorMaximumLengthMM; init => InfillPCellularAnchorMaximumLengthMM = value; }
        private double cth { get => InfillPLateralGridAngle1Degree; init => InfillPLateralGridAngle1Degree = value; }
        private double ctj { get => InfillPLateralGridAngle2Degree; init => InfillPLateralGridAngle2Degree = value; }
        private double ctl { get => InfillPLateralTrianglesSideAngleDegree; init => InfillPLateralTrianglesSideAngleDegree = value; }
        private double ctn { get => InfillPLateralHoneycombOverhangAngleDegree; init => InfillPLateralHoneycombOverhangAngleDegree = value; }
        private double ctp { get => InfillPOctahedralCellsSideAngleDegree; init => InfillPOctahedralCellsSideAngleDegree = value; }
        private double ctr { get => InfillPOctahedralCellsMinLayerOverlapPercent; init => InfillPOctahedralCellsMinLayerOverlapPercent = value; }
        private double ctt { get => InfillPCuboidalCellsHeightRatio; init => InfillPCuboidalCellsHeightRatio = value; }
        private bool cwk { get => EnableSlowDownAtShortPrintTimeLayer; init => EnableSlowDownAtShortPrintTimeLayer = value; }
        private double cwm { get => MinPrintSpeedForSlowDownAtShortPrintTimeLayer; init => MinPrintSpeedForSlowDownAtShortPrintTimeLayer = value; }
        private double dft { get => SupportInterfaceEWMM; init => SupportInterfaceEWMM = value; }
        private double dfv { get => SupportEWMM; init => SupportEWMM = value; }
        private double djb { get => SlowdownStartSpeed; init => SlowdownStartSpeed = value; }
        private double djd { get => SlowdownEndHeight; init => SlowdownEndHeight = value; }
        private double djf { get => SlowdownEndSpeed; init => SlowdownEndSpeed = value; }
        private double djn { get => ReplaceFiberPlasticSolidExtrusionMultP; init => ReplaceFiberPlasticSolidExtrusionMultP = value; }
        private double djp { get => ReplaceFiberPlasticSolidEWMM; init => ReplaceFiberPlasticSolidEWMM = value; }
        private int djr { get => ReplaceFiberPlasticSolidSpeed; init => ReplaceFiberPlasticSolidSpeed = value; }
        private double djv { get => ReplaceFiberPlasticSolidInfillAngleStep; init => ReplaceFiberPlasticSolidInfillAngleStep = value; }
    }
}
