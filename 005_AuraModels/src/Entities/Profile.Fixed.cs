using Aura2.SettingsDB.Enums;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
namespace Aura.Models.Entities
{
    public partial class Profile: ISetting
    {


        /// <summary>
        /// Ensures that all plastic solid skin override properties are populated from their base properties
        /// if the override properties are not set. This allows the application to consistently use override
        /// properties throughout the codebase without having to check if they are null. The method copies values
        /// from the base properties to their corresponding override properties only when the overrides are not defined.
        /// </summary>
        public void EnsurePlasticSolidSkinOversFromBase()
        {
            #region Extension Block Begin. Class -Profile-, Begin Line -39-

            // 1. Ensure TopMostSkinInfillPatternOver is populated.
            TopMostSkinInfillPatternOver ??= TopMostSkinInfillPattern;

            // 2. Ensure TopMostSkinExtrusionMultPOver is populated.
            TopMostSkinExtrusionMultPOver ??= TopMostSkinExtrusionMultP;

            // 3. Ensure TopMostSkinEWCoeffOver is populated.
            TopMostSkinEWCoeffOver ??= TopMostSkinEWCoeff;

            // 4. Ensure TopMostSkinSpeedOver is populated.
            TopMostSkinSpeedOver ??= TopMostSkinSpeed;

            // 5. Ensure TopMostSkinInfillAngleOver is populated.
            TopMostSkinInfillAngleOver ??= TopMostSkinInfillAngle;

            // 6. Ensure TopMostSkinInfillExtendIntoPerimeterRatioOver is populated.
            TopMostSkinInfillExtendIntoPerimeterRatioOver ??= TopMostSkinInfillExtendIntoPerimeterRatio;

            // 7. Ensure TopIntermediateSkinInfillPatternOver is populated.
            TopIntermediateSkinInfillPatternOver ??= TopIntermediateSkinInfillPattern;

            // 8. Ensure TopIntermediateSkinExtrusionMultPOver is populated.
            TopIntermediateSkinExtrusionMultPOver ??= TopIntermediateSkinExtrusionMultP;

            // 9. Ensure TopIntermediateSkinEWCoeffOver is populated.
            TopIntermediateSkinEWCoeffOver ??= TopIntermediateSkinEWCoeff;

            // 10. Ensure TopIntermediateSkinSpeedOver is populated.
            TopIntermediateSkinSpeedOver ??= TopIntermediateSkinSpeed;

            // 11. Ensure TopIntermediateSkinInfillAngleOver is populated.
            TopIntermediateSkinInfillAngleOver ??= TopIntermediateSkinInfillAngle;

            // 12. Ensure TopIntermediateSkinInfillExtendIntoPerimeterRatioOver is populated.
            TopIntermediateSkinInfillExtendIntoPerimeterRatioOver ??= TopIntermediateSkinInfillExtendIntoPerimeterRatio;

            // 13. Ensure BottomSkinInfillPatternOver is populated.
            BottomSkinInfillPatternOver ??= BottomSkinInfillPattern;

            // 14. Ensure BottomSkinExtrusionMultPOver is populated.
            BottomSkinExtrusionMultPOver ??= BottomSkinExtrusionMultP;

            // 15. Ensure BottomSkinEWCoeffOver is populated.
            BottomSkinEWCoeffOver ??= BottomSkinEWCoeff;

            // 16. Ensure BottomSkinSpeedOver is populated.
            BottomSkinSpeedOver ??= BottomSkinSpeed;

            // 17. Ensure BottomSkinInfillAngleOver is populated.
            BottomSkinInfillAngleOver ??= BottomSkinInfillAngle;

            // 18. Ensure BottomSkinInfillExtendIntoPerimeterRatioOver is populated.
            BottomSkinInfillExtendIntoPerimeterRatioOver ??= BottomSkinInfillExtendIntoPerimeterRatio;

            // 19. Ensure NozzleContactRadiusOver is populated.
            NozzleContactRadiusOver ??= NozzleContactRadius;

            // 20. Ensure NozzleContactRadiusExtendedOver is populated.
            NozzleContactRadiusExtendedOver ??= NozzleContactRadiusExtended;

            // 21. Ensure BottomMostSkinInfillPatternOver is populated.
            BottomMostSkinInfillPatternOver ??= BottomMostSkinInfillPattern;

            // 22. Ensure BottomMostSkinExtrusionMultPOver is populated.
            BottomMostSkinExtrusionMultPOver ??= BottomMostSkinExtrusionMultP;

            // 23. Ensure BottomMostSkinEWCoeffOver is populated.
            BottomMostSkinEWCoeffOver ??= BottomMostSkinEWCoeff;

            // 24. Ensure BottomMostSkinEWMMOver is populated.
            BottomMostSkinEWMMOver ??= BottomMostSkinEWMM;

            // 25. Ensure BottomMostSkinSpeedOver is populated.
            BottomMostSkinSpeedOver ??= BottomMostSkinSpeed;

            // 26. Ensure BottomMostSkinInfillAngleOver is populated.
            BottomMostSkinInfillAngleOver ??= BottomMostSkinInfillAngle;

            // 27. Ensure BottomMostSkinInfillExtendIntoPerimeterRatioOver is populated.
            BottomMostSkinInfillExtendIntoPerimeterRatioOver ??= BottomMostSkinInfillExtendIntoPerimeterRatio;

            // 28. Ensure BottomIntermediateSkinInfillPatternOver is populated.
            BottomIntermediateSkinInfillPatternOver ??= BottomIntermediateSkinInfillPattern;

            // 29. Ensure BottomIntermediateSkinExtrusionMultPOver is populated.
            BottomIntermediateSkinExtrusionMultPOver ??= BottomIntermediateSkinExtrusionMultP;

            // 30. Ensure BottomIntermediateSkinEWCoeffOver is populated.
            BottomIntermediateSkinEWCoeffOver ??= BottomIntermediateSkinEWCoeff;

            // 31. Ensure BottomIntermediateSkinEWMMOver is populated.
            BottomIntermediateSkinEWMMOver ??= BottomIntermediateSkinEWMM;

            // 32. Ensure BottomIntermediateSkinSpeedOver is populated.
            BottomIntermediateSkinSpeedOver ??= BottomIntermediateSkinSpeed;

            // 33. Ensure BottomIntermediateSkinInfillAngleOver is populated.
            BottomIntermediateSkinInfillAngleOver ??= BottomIntermediateSkinInfillAngle;

            // 34. Ensure BottomIntermediateSkinInfillAngleStepOver is populated.
            BottomIntermediateSkinInfillAngleStepOver ??= BottomIntermediateSkinInfillAngleStep;

            // 35. Ensure BottomIntermediateSkinInfillExtendIntoPerimeterRatioOver is populated.
            BottomIntermediateSkinInfillExtendIntoPerimeterRatioOver ??= BottomIntermediateSkinInfillExtendIntoPerimeterRatio;

            // 36. Ensure BridgeInfillPatternOver is populated.
            BridgeInfillPatternOver ??= BridgeInfillPattern;

            // 37. Ensure BridgeExtrusionMultPOver is populated.
            BridgeExtrusionMultPOver ??= BridgeExtrusionMultP;

            // 38. Ensure BridgeEWCoeffOver is populated.
            BridgeEWCoeffOver ??= BridgeEWCoeff;

            // 39. Ensure BridgeEWMMOver is populated.
            BridgeEWMMOver ??= BridgeEWMM;

            // 40. Ensure BridgeSpeedOver is populated.
            BridgeSpeedOver ??= BridgeSpeed;

            // 41. Ensure BridgeInfillAngleOver is populated.
            BridgeInfillAngleOver ??= BridgeInfillAngle;

            // 42. Ensure BridgeInfillExtendIntoPerimeterRatioOver is populated.
            BridgeInfillExtendIntoPerimeterRatioOver ??= BridgeInfillExtendIntoPerimeterRatio;

            // 43. Ensure OverhangInfillPatternOver is populated.
            OverhangInfillPatternOver ??= OverhangInfillPattern;

            // 44. Ensure OverhangExtrusionMultPOver is populated.
            OverhangExtrusionMultPOver ??= OverhangExtrusionMultP;

            // 45. Ensure OverhangEWCoeffOver is populated.
            OverhangEWCoeffOver ??= OverhangEWCoeff;

            // 46. Ensure OverhangEWMMOver is populated.
            OverhangEWMMOver ??= OverhangEWMM;

            // 47. Ensure OverhangSpeedOver is populated.
            OverhangSpeedOver ??= OverhangSpeed;

            // 48. Ensure Percent10OverhangSpeedOver is populated.
            Percent10OverhangSpeedOver ??= Percent10OverhangSpeed;

            // 49. Ensure Percent25OverhangSpeedOver is populated.
            Percent25OverhangSpeedOver ??= Percent25OverhangSpeed;

            // 50. Ensure Percent50OverhangSpeedOver is populated.
            Percent50OverhangSpeedOver ??= Percent50OverhangSpeed;

            // 51. Ensure Percent75OverhangSpeedOver is populated.
            Percent75OverhangSpeedOver ??= Percent75OverhangSpeed;

            // 52. Ensure Percent100OverhangSpeedOver is populated.
            Percent100OverhangSpeedOver ??= Percent100OverhangSpeed;

            // 53. Ensure EnableSlowDownAtOverhangOver is populated.
            EnableSlowDownAtOverhangOver ??= EnableSlowDownAtOverhang;

            // 54. Ensure EnableSlowDownAtPredictedWallCurlOver is populated.
            EnableSlowDownAtPredictedWallCurlOver ??= EnableSlowDownAtPredictedWallCurl;

            // 55. Ensure EnableWallSpeedSmoothingOver is populated.
            EnableWallSpeedSmoothingOver ??= EnableWallSpeedSmoothing;

            // 56. Ensure WallSpeedSmoothingCoefficientOver is populated.
            WallSpeedSmoothingCoefficientOver ??= WallSpeedSmoothingCoefficient;

            // 57. Ensure EnableSlowDownAtShortPrintTimeLayerOver is populated.
            EnableSlowDownAtShortPrintTimeLayerOver ??= EnableSlowDownAtShortPrintTimeLayer;

            // 58. Ensure MinPrintSpeedForSlowDownAtShortPrintTimeLayerOver is populated.
            MinPrintSpeedForSlowDownAtShortPrintTimeLayerOver ??= MinPrintSpeedForSlowDownAtShortPrintTimeLayer;

            // 59. Ensure EnableHeightSlowdownOver is populated.
            EnableHeightSlowdownOver ??= EnableHeightSlowdown;

            // 60. Ensure SlowdownStartHeightOver is populated.
            SlowdownStartHeightOver ??= SlowdownStartHeight;

            // 61. Ensure SlowdownStartSpeedOver is populated.
            SlowdownStartSpeedOver ??= SlowdownStartSpeed;

            // 62. Ensure SlowdownEndHeightOver is populated.
            SlowdownEndHeightOver ??= SlowdownEndHeight;

            // 63. Ensure SlowdownEndSpeedOver is populated.
            SlowdownEndSpeedOver ??= SlowdownEndSpeed;

            // 64. Ensure OverhangInfillAngleOver is populated.
            OverhangInfillAngleOver ??= OverhangInfillAngle;

            // 65. Ensure OverhangInfillExtendIntoPerimeterRatioOver is populated.
            OverhangInfillExtendIntoPerimeterRatioOver ??= OverhangInfillExtendIntoPerimeterRatio;

            // 66. Ensure ReplaceFiberPlasticSolidInfillPatternOver is populated.
            ReplaceFiberPlasticSolidInfillPatternOver ??= ReplaceFiberPlasticSolidInfillPattern;

            // 67. Ensure ReplaceFiberPlasticSolidExtrusionMultPOver is populated.
            ReplaceFiberPlasticSolidExtrusionMultPOver ??= ReplaceFiberPlasticSolidExtrusionMultP;

            // 68. Ensure ReplaceFiberPlasticSolidEWCoeffOver is populated.
            ReplaceFiberPlasticSolidEWCoeffOver ??= ReplaceFiberPlasticSolidEWCoeff;

            // 69. Ensure ReplaceFiberPlasticSolidEWMMOver is populated.
            ReplaceFiberPlasticSolidEWMMOver ??= ReplaceFiberPlasticSolidEWMM;

            // 70. Ensure ReplaceFiberPlasticSolidSpeedOver is populated.
            ReplaceFiberPlasticSolidSpeedOver ??= ReplaceFiberPlasticSolidSpeed;

            // 71. Ensure ReplaceFiberPlasticSolidInfillAngleOver is populated.
            ReplaceFiberPlasticSolidInfillAngleOver ??= ReplaceFiberPlasticSolidInfillAngle;

            // 72. Ensure ReplaceFiberPlasticSolidInfillAngleStepOver is populated.
            ReplaceFiberPlasticSolidInfillAngleStepOver ??= ReplaceFiberPlasticSolidInfillAngleStep;

            // 73. Ensure ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatioOver is populated.
            ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatioOver ??= ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatio;

            // 74. Ensure InfillPMicroFillPatternOver is populated.
            InfillPMicroFillPatternOver ??= InfillPMicroFillPattern;

            // 75. Ensure InfillPMicroExtrusionMultPOver is populated.
            InfillPMicroExtrusionMultPOver ??= InfillPMicroExtrusionMultP;

            // 76. Ensure InfillPMicroSpeedOver is populated.
            InfillPMicroSpeedOver ??= InfillPMicroSpeed;

            // 77. Ensure InfillPMicroFillAngleOver is populated.
            InfillPMicroFillAngleOver ??= InfillPMicroFillAngle;

            // 78. Ensure InfillPMicroFillAngleStepOver is populated.
            InfillPMicroFillAngleStepOver ??= InfillPMicroFillAngleStep;

            // 79. Ensure InfillPMicroInfillExtendIntoPerimeterRatioOver is populated.
            InfillPMicroInfillExtendIntoPerimeterRatioOver ??= InfillPMicroInfillExtendIntoPerimeterRatio;

            // 80. Ensure GapFillEnabledOver is populated.
            GapFillEnabledOver ??= GapFillEnabled;

            // 81. Ensure GapFillFlowRatioOver is populated.
            GapFillFlowRatioOver ??= GapFillFlowRatio;

            // 82. Ensure GapFillWidthTransitionToleranceOver is populated.
            GapFillWidthTransitionToleranceOver ??= GapFillWidthTransitionTolerance;

            // 83. Ensure GapFillMinLengthOver is populated.
            GapFillMinLengthOver ??= GapFillMinLength;

            // 84. Ensure GapFillSpeedOver is populated.
            GapFillSpeedOver ??= GapFillSpeed;

            // 85. Ensure WallTransitioningThresholdAngleOver is populated.
            WallTransitioningThresholdAngleOver ??= WallTransitioningThresholdAngle;

            // 86. Ensure WallTransitioningFilterMarginOver is populated.
            WallTransitioningFilterMarginOver ??= WallTransitioningFilterMargin;

            // 87. Ensure WallTransitionLengthOver is populated.
            WallTransitionLengthOver ??= WallTransitionLength;

            // 88. Ensure WallDistributionCountOver is populated.
            WallDistributionCountOver ??= WallDistributionCount;

            // 89. Ensure MinimumWallWidthOver is populated.
            MinimumWallWidthOver ??= MinimumWallWidth;

            // 90. Ensure MinimumFeatureSizeOver is populated.
            MinimumFeatureSizeOver ??= MinimumFeatureSize;

            // 91. Ensure UseClassicWallGeneratorOver is populated.
            UseClassicWallGeneratorOver ??= UseClassicWallGenerator;

            #endregion
        }

        #region Extension Block Begin. Class -Profile-, Begin Line -83

        /// <summary>
        /// GapFillEnabled override
        /// This property allows for overriding the GapFillEnabled setting.
        /// </summary>
        [Range(double.MinValue, double.MaxValue)]
        public virtual bool? GapFillEnabledOver { get; set; }

        /// <summary>
        /// GapFillFlowRatio override
        /// This property allows for overriding the GapFillFlowRatio setting.
        /// </summary>
        [Range(double.MinValue, double.MaxValue)]
        public virtual double? GapFillFlowRatioOver { get; set; }

        /// <summary>
        /// GapFillWidthTransitionTolerance override
        /// This property allows for overriding the GapFillWidthTransitionTolerance setting.
        /// </summary>
        [Range(double.MinValue, double.MaxValue)]
        public virtual double? GapFillWidthTransitionToleranceOver { get; set; }

        /// <summary>
        /// GapFillMinLength
        /// </summary>
        [Range(double.MinValue, double.MaxValue)]
        public virtual double GapFillMinLength { get; set; } = 0.3d;

        /// <summary>
        /// GapFillMinLength override
        /// This property allows for overriding the GapFillMinLength setting.
        /// </summary>
        [Range(double.MinValue, double.MaxValue)]
        public virtual double? GapFillMinLengthOver { get; set; }

        /// <summary>
        /// GapFillSpeed override
        /// This property allows for overriding the GapFillSpeed setting.
        /// </summary>
        [Range(double.MinValue, double.MaxValue)]
        public virtual int? GapFillSpeedOver { get; set; }

        /// <summary>
        /// WallTransitioningThresholdAngle override
        /// This property allows for overriding the WallTransitioningThresholdAngle setting.
        /// </summary>
        [Range(double.MinValue, double.MaxValue)]
        public virtual double? WallTransitioningThresholdAngleOver { get; set; }

        /// <summary>
        /// WallTransitioningFilterMargin override
        /// This property allows for overriding the WallTransitioningFilterMargin setting.
        /// </summary>
        [Range(double.MinValue, double.MaxValue)]
        public virtual double? WallTransitioningFilterMarginOver { get; set; }

        /// <summary>
        /// WallTransitionLength override
        /// This property allows for overriding the WallTransitionLength setting.
        /// </summary>
        [Range(double.MinValue, double.MaxValue)]
        public virtual double? WallTransitionLengthOver { get; set; }

        /// <summary>
        /// WallDistributionCount override
        /// This property allows for overriding the WallDistributionCount setting.
        /// </summary>
        [Range(double.MinValue, double.MaxValue)]
        public virtual int? WallDistributionCountOver { get; set; }

        /// <summary>
        /// MinimumWallWidth override
        /// This property allows for overriding the MinimumWallWidth setting.
        /// </summary>
        [Range(double.MinValue, double.MaxValue)]
        public virtual double? MinimumWallWidthOver { get; set; }

        /// <summary>
        /// MinimumFeatureSize override
        /// This property allows for overriding the MinimumFeatureSize setting.
        /// </summary>
        [Range(double.MinValue, double.MaxValue)]
        public virtual double? MinimumFeatureSizeOver { get; set; }

        /// <summary>
        /// UseClassicWallGenerator override
        /// This property allows for overriding the UseClassicWallGenerator setting.
        /// </summary>
        [Range(double.MinValue, double.MaxValue)]
        public virtual bool? UseClassicWallGeneratorOver { get; set; }

        /// <summary>
        /// NozzleContactRadius
        /// </summary>
        [Range(double.MinValue, double.MaxValue)]
        public virtual double NozzleContactRadius { get; set; } = 10d;

        /// <summary>
        /// NozzleContactRadius override
        /// This property allows for overriding the NozzleContactRadius setting.
        /// </summary>
        [Range(double.MinValue, double.MaxValue)]
        public virtual double? NozzleContactRadiusOver { get; set; }

        /// <summary>
        /// NozzleContactRadiusExtended
        /// </summary>
        [Range(double.MinValue, double.MaxValue)]
        public virtual double NozzleContactRadiusExtended { get; set; } = 10d;

        /// <summary>
        /// NozzleContactRadiusExtended override
        /// This property allows for overriding the NozzleContactRadiusExtended setting.
        /// </summary>
        [Range(double.MinValue, double.MaxValue)]
        public virtual double? NozzleContactRadiusExtendedOver { get; set; }

        /// <summary>
        /// BottomMostSkinInfillPattern
        /// </summary>
        public virtual SolidInfillType BottomMostSkinInfillPattern { get; set; } = SolidInfillType.Rectilinear;

        /// <summary>
        /// BottomMostSkinInfillPattern override
        /// This property allows for overriding the BottomMostSkinInfillPattern setting.
        /// </summary>
        [Range(double.MinValue, double.MaxValue)]
        public virtual SolidInfillType? BottomMostSkinInfillPatternOver { get; set; }

        /// <summary>
        /// BottomMostSkinExtrusionMultP
        /// </summary>
        [Range(double.MinValue, double.MaxValue)]
        public virtual double BottomMostSkinExtrusionMultP { get; set; } = 100;

        /// <summary>
        /// BottomMostSkinExtrusionMultP override
        /// This property allows for overriding the BottomMostSkinExtrusionMultP setting.
        /// </summary>
        [Range(double.MinValue, double.MaxValue)]
        public virtual double? BottomMostSkinExtrusionMultPOver { get; set; }

        /// <summary>
        /// BottomMostSkinEWCoeff
        /// </summary>
        [Range(double.MinValue, double.MaxValue)]
        public virtual double BottomMostSkinEWCoeff { get; set; } = 100;

        /// <summary>
        /// BottomMostSkinEWCoeff override
        /// This property allows for overriding the BottomMostSkinEWCoeff setting.
        /// </summary>
        [Range(double.MinValue, double.MaxValue)]
        public virtual double? BottomMostSkinEWCoeffOver { get; set; }

        /// <summary>
        /// BottomMostSkinEWMM override
        /// This property allows for overriding the BottomMostSkinEWMM setting.
        /// </summary>
        [Range(double.MinValue, double.MaxValue)]
        public virtual double? BottomMostSkinEWMMOver { get; set; }

        /// <summary>
        /// BottomMostSkinSpeed
        /// </summary>
        [Range(double.MinValue, double.MaxValue)]
        public virtual int BottomMostSkinSpeed { get; set; } = 10000;

        /// <summary>
        /// BottomMostSkinSpeed override
        /// This property allows for overriding the BottomMostSkinSpeed setting.
        /// </summary>
        [Range(double.MinValue, double.MaxValue)]
        public virtual int? BottomMostSkinSpeedOver { get; set; }

        /// <summary>
        /// BottomMostSkinInfillAngle
        /// </summary>
        [Range(double.MinValue, double.MaxValue)]
        public virtual double BottomMostSkinInfillAngle { get; set; } = 90.0D;

        /// <summary>
        /// BottomMostSkinInfillAngle override
        /// This property allows for overriding the BottomMostSkinInfillAngle setting.
        /// </summary>
        [Range(double.MinValue, double.MaxValue)]
        public virtual double? BottomMostSkinInfillAngleOver { get; set; }

        #endregion
    }
}
