using Aura2.Aura.Models.Enums;
using System.Linq;
using System.Numerics;
using System.Text.Json;

namespace Aura.Models.DTO.Settings.TypedProfiles;

public partial record ReinForcedProfileDTO : ProfileBaseDTO
{
    /// <summary>
    /// Every setting pairs with a nullable ...Over twin that holds its optional override. Record
    /// equality compares all of them, so two profiles that differ only in one override are not
    /// equal. Values are init-only, so they are fixed once built; change one by copying with a with
    /// expression.
    /// </summary>
    public bool GapFillEnabled { get; init; }
    public bool? GapFillEnabledOver { get; init; }
    public double GapFillFlowRatio { get; init; } = 0;
    public double? GapFillFlowRatioOver { get; init; }
    /// <summary>
    /// This has no initializer, so a new instance, or JSON that leaves the field out, holds 0.
    /// GapFillMinLength below behaves the same way.
    /// </summary>
    public double GapFillWidthTransitionTolerance { get; init; } // 0-5 , 1.0
    public double? GapFillWidthTransitionToleranceOver { get; init; } // 0-5 , 1.0


    public double GapFillMinLength { get; init; } // Varies depending on layer line width, start at 1.5

    public double? GapFillMinLengthOver { get; init; }

    /// <summary>
    /// System.Text.Json can set init-only properties. A field missing from the JSON keeps this
    /// initializer, so the value stays 40 unless one is given.
    /// </summary>
    public int GapFillSpeed { get; init; } = 40;
    public int? GapFillSpeedOver { get; init; }


    // Wall Generator
    public double WallTransitioningThresholdAngle { get; init; } = 11; // How pointy a corner has to be to transition between wall inset counts.

    public double? WallTransitioningThresholdAngleOver { get; init; } // How pointy a corner has to be to transition between wall inset counts.


    public double WallTransitioningFilterMargin { get; init; } = 10;// Not yet used // How far inside a wall transition line must start before a chopoff the infill might purturb it.


    public double? WallTransitioningFilterMarginOver { get; init; }// Not yet used // How far inside a wall transition line must start before a chopoff the infill might purturb it.

    public double WallTransitionLength { get; init; } = 0.6; //How much space the the transition from different inset counts gets.

    public double? WallTransitionLengthOver { get; init; } //How much space the the transition from different inset counts gets.


    public int WallDistributionCount { get; init; } = 2; // The number of walls before beginning a gradual transition between wall thicknesses (only for even insets)

    public int? WallDistributionCountOver { get; init; }// The number of walls before beginning a gradual transition between wall thicknesses (only for even insets)


    // High Detail Switch
    public double MinimumWallWidth { get; init; } = 0.4;// If this low, some weird slicing glitches everywhere. 
    public double? MinimumWallWidthOver { get; init; } // If this low, some weird slicing glitches everywhere. 
    public double MinimumFeatureSize { get; init; } = 0.25;
    public double? MinimumFeatureSizeOver { get; init; }


    public bool UseClassicWallGenerator { get; init; } = false;
    public bool? UseClassicWallGeneratorOver { get; init; }




    // Brim
    public bool GenerateBrim { get; init; } = false;
    public bool? GenerateBrimOver { get; init; }
    public bool GenerateBrimInHoles { get; init; } = false;
    public bool? GenerateBrimInHolesOver { get; init; }

    /// <summary>
    /// Export Coeff for Defining Flow Rate.  Coverts WidthMM via mult
    /// </summary>
    public double BrimEWCoeff { get; init; } = 1.2f;
    public double? BrimEWCoeffOver { get; init; }

    /// <summary>
    /// Export Coeff for Defining Flow Rate.  Mult via A*BP, A=ExtrWidth*Height*StepLengthMM
    /// </summary>
    public double BrimExtrusionMultP { get; init; } = 1.0f;
    public double? BrimExtrusionMultPOver { get; init; }

    public int BrimLoops { get; init; } = 4;
    public int? BrimLoopsOver { get; init; }

    public double BrimDistanceToPart { get; init; } = 2;
    public double? BrimDistanceToPartOver { get; init; }

    // Infill FCellular
    public double InfillFCellularEW { get; init; } = 1.1;
    public double? InfillFCellularEWOver { get; init; }
    public double InfillFCellularExtrusionFPercent { get; init; } = 95;
    public double? InfillFCellularExtrusionFPercentOver { get; init; }
    public double InfillFCellularSpeedCoeff { get; init; } = 120;
    public double? InfillFCellularSpeedCoeffOver { get; init; }
    public double InfillFCellularMinSegmentLength { get; init; } = 0.35;
    public double? InfillFCellularMinSegmentLengthOver { get; init; }
    public double InfillFCellularExtendIntoPerimeters { get; init; } = 0.9;
    public double? InfillFCellularExtendIntoPerimetersOver { get; init; }

    // Infill PCellular
    public double InfillPCellularExtrusionMultP { get; init; } = 1.2f; // not this EW but EW*mult
    public double? InfillPCellularExtrusionMultPOver { get; init; }
    public double InfillPCellularEWCoeff { get; init; } = 1f;
    public double? InfillPCellularEWCoeffOver { get; init; }
    public InfillType InfillPCellularFillType { get; init; } = InfillType.OCTAHEDRALCELLS;
    public InfillType? InfillPCellularFillTypeOver { get; init; }
    public int InfillPCellularFillDensity { get; init; } = 20;
    public int? InfillPCellularFillDensityOver { get; init; }
    /// <summary>
    /// This count and the two anchor lengths below have no override twin. Inset0PrintOrder and
    /// AvoidCrossingInnerOffsetCoeff have none either, so only their base value is stored.
    /// </summary>
    public int InfillPCellularMultiLineCount { get; init; } = 1;
    public double InfillPCellularAnchorLengthMM { get; init; } = 0;
    public double InfillPCellularAnchorMaximumLengthMM { get; init; } = 0;

    /// <summary>
    /// The defaults of 45 and 135 differ by 90 degrees, so the two default grid directions are
    /// perpendicular.
    /// </summary>
    public double InfillPLateralGridAngle1Degree { get; init; } = 45;
    public double? InfillPLateralGridAngle1DegreeOver { get; init; }
    public double InfillPLateralGridAngle2Degree { get; init; } = 135;
    public double? InfillPLateralGridAngle2DegreeOver { get; init; }
    public double InfillPLateralTrianglesSideAngleDegree { get; init; } = 60;
    public double? InfillPLateralTrianglesSideAngleDegreeOver { get; init; }
    public double InfillPLateralHoneycombOverhangAngleDegree { get; init; } = 10;
    public double? InfillPLateralHoneycombOverhangAngleDegreeOver { get; init; }
    public double InfillPOctahedralCellsSideAngleDegree { get; init; } = 45;
    public double? InfillPOctahedralCellsSideAngleDegreeOver { get; init; }
    public double InfillPOctahedralCellsMinLayerOverlapPercent { get; init; } = 33;
    public double? InfillPOctahedralCellsMinLayerOverlapPercentOver { get; init; }
    public double InfillPCuboidalCellsHeightRatio { get; init; } = 0.5f;
    public double? InfillPCuboidalCellsHeightRatioOver { get; init; }
    public double InfillPCellularFillAngle { get; init; } = 45;
    public double? InfillPCellularFillAngleOver { get; init; }
    public double InfillPCellularFillAngleStep { get; init; } = 60;
    public double? InfillPCellularFillAngleStepOver { get; init; }
    public int InfillPCellularSpeed { get; init; } = 100;
    public int? InfillPCellularSpeedOver { get; init; }




    // Inset0
    public int Inset0PrintOrder { get; init; } = 0;
    public double Inset0ExtrusionMultP { get; init; } = 1.0;
    public double? Inset0ExtrusionMultPOver { get; init; }
    public double Inset0EWCoeff { get; init; } = 1.0;
    public double? Inset0EWCoeffOver { get; init; }
    public int Inset0Count { get; init; } = 3;
    public int? Inset0CountOver { get; init; }
    public int Inset0Speed { get; init; } = 25;
    public int? Inset0SpeedOver { get; init; }

    public double OuterContourExpansion { get; init; } = 0;
    public double? OuterContourExpansionOver { get; init; }

    public double HolesExpansion { get; init; } = 0;
    public double? HolesExpansionOver { get; init; }


    // FinishingLoop


    public double FLExtrusionMultP { get; init; } = 0;
    public double? FLExtrusionMultPOver { get; init; }

    public double FlewCoeff { get; init; } = 0.1;
    public double? FlewCoeffOver { get; init; }

    public double FLThickness { get; init; } = 0.2;
    public double? FLThicknessOver { get; init; }

    public int FLSpeed { get; init; } = 100;
    public int? FLSpeedOver { get; init; }




    // Support Interface Settings

    public bool GenerateSupportTopInterface { get; init; } = true;
    public bool? GenerateSupportTopInterfaceOver { get; init; }

    public bool GenerateSupportBottomInterface { get; init; } = true;
    public bool? GenerateSupportBottomInterfaceOver { get; init; }

    public int SupportTopInterfaceLayerCount { get; init; } = 2;
    public int? SupportTopInterfaceLayerCountOver { get; init; }

    public int SupportBottomInterfaceLayerCount { get; init; } = 3;
    public int? SupportBottomInterfaceLayerCountOver { get; init; }

    public double SupportInterfaceExtrusionMultrP { get; init; } = 1.0;
    public double? SupportInterfaceExtrusionMultrPOver { get; init; }




    public int SupportInterfaceShellLoopsCount { get; init; } = 0;
    public int? SupportInterfaceShellLoopsCountOver { get; init; }


    public double SupportInterfaceEWCoeff { get; init; } = 1.0;
    public double? SupportInterfaceEWCoeffOver { get; init; }



    public int SupportInterfaceFillDensity { get; init; } = 75;
    public int? SupportInterfaceFillDensityOver { get; init; }

    public int SupportInterfaceSpeed { get; init; } = 30;
    public int? SupportInterfaceSpeedOver { get; init; }

    public TreeInterfaceSupportInfillType TreeInterfaceSupportInfillType { get; init; } = TreeInterfaceSupportInfillType.LINE;
    public TreeInterfaceSupportInfillType? TreeInterfaceSupportInfillTypeOver { get; init; }

    public bool DoZHop { get; init; } = true;
    public bool? DoZHopOver { get; init; }

    public bool DoAvoidCrossingPerimeters { get; init; } = true;
    public bool? DoAvoidCrossingPerimetersOver { get; init; }
    /// <summary>
    /// If set to negative values it becomes no regular wall avoidance (fist wall).
    /// </summary>
    public double AvoidCrossingInnerOffsetCoeff { get; init; } = 1.3;
}
