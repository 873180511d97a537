/*
 * Holds one slice of a reinforced print profile as an immutable record: its properties are
 * init-only, so they are set once in an object initializer and after that change only through a
 * copy made with a with-expression. Every property in the Extra region is nullable, so each one
 * can be left absent. The CriticalValue region is split into plastic, shared and fiber groups.
 * Most shared and fiber entries come in pairs of a plain value and a nullable companion ending in
 * Over, while the plastic entries have no companion. Because the type is a record, two instances
 * compare equal only when every property matches, companions included.
 */
using Aura2.SettingsDB.Enums;
using System.ComponentModel.DataAnnotations;

namespace Aura.Models.DTO.Settings.TypedProfiles
{
    public partial record ReinForcedProfileDTO : ProfileBaseDTO
    {
        #region Extra
        /// <summary>
        /// The plastic seam offset is the only plastic entry in this region; the remaining entries
        /// form a fiber set of enable flag, type code and offset.
        /// </summary>
        public double? SeamDistributionPositionOffsetPlastic { get; init; }

        /// <summary>
        /// A null here is distinct from false, so a copy can tell a flag that was never set from
        /// one that was explicitly turned off.
        /// </summary>
        public bool? EnableAdjustSeamStartPositionFiber { get; init; }
        /// <summary>
        /// This is stored as a plain int rather than an enum, so any integer can be assigned,
        /// including values that no named type defines.
        /// </summary>
        public int? SeamStartPositionTypeFiber { get; init; }
        public double? SeamStartPositionOffsetFiber { get; init; }

        public bool? EnableAdjustSeamDistributionPositionFiber { get; init; }
        public int? SeamDistributionPositionTypeFiber { get; init; }
        public double? SeamDistributionPositionOffsetFiber { get; init; }
        #endregion

        #region CriticalValue
        /* Plastic */
        public double BrimEWMM { get; init; }
        /// <summary>
        /// Plastic values have no nullable companion, so a property left out of the initializer
        /// keeps the default 0.0 and cannot be told apart from an explicit zero.
        /// </summary>
        public double InfillPCellularEWMM { get; init; }
        public double Inset0EWMM { get; init; }
        public double SupportInterfaceEWMM { get; init; }
        public double InsetXPEWMM { get; init; }
        public double SupportEWMM { get; init; }
        public double InfillPSolidEWMM { get; init; }
        public double TopMostSkinEWMM { get; init; }
        public double TopIntermediateSkinEWMM { get; init; }
        public double BottomSkinEWMM { get; init; }
        public double InfillPMicroEWMM { get; init; }
        /// <summary>
        /// Angle steps exist here only for the top-intermediate and bottom skins; the fiber side
        /// declares its own step only for the bottom-intermediate skin.
        /// </summary>
        public double TopIntermediateSkinInfillAngleStep { get; init; }
        public double BottomSkinInfillAngleStep { get; init; }

        /* Shared */
        public double NozzleContactRadius { get; init; }
        /// <summary>
        /// Each Over companion is nullable while its partner is not. Leaving the companion null
        /// records that no separate value was given, whereas the partner always holds a number, for
        /// example 0.0 when omitted.
        /// </summary>
        public double? NozzleContactRadiusOver { get; init; }
        public double NozzleContactRadiusExtended { get; init; }
        public double? NozzleContactRadiusExtendedOver { get; init; }

        /* Fiber */
        public SolidInfillType BottomMostSkinInfillPattern { get; init; }
        /// <summary>
        /// An unset enum property defaults to the SolidInfillType member whose underlying value is
        /// 0, while the nullable companion stays null.
        /// </summary>
        public SolidInfillType? BottomMostSkinInfillPatternOver { get; init; }

        public double BottomMostSkinExtrusionMultP { get; init; }
        public double? BottomMostSkinExtrusionMultPOver { get; init; }

        public double BottomMostSkinEWCoeff { get; init; }
        public double? BottomMostSkinEWCoeffOver { get; init; }

        public double BottomMostSkinEWMM { get; init; }
        public double? BottomMostSkinEWMMOver { get; init; }

        public int BottomMostSkinSpeed { get; init; }
        public int? BottomMostSkinSpeedOver { get; init; }

        public double BottomMostSkinInfillAngle { get; init; }
        public double? BottomMostSkinInfillAngleOver { get; init; }


        /// <summary>
        /// Ratio properties are plain doubles and no range is enforced here, so values below 0 or
        /// above 1 are accepted as written.
        /// </summary>
        public double BottomMostSkinInfillExtendIntoPerimeterRatio { get; init; }
        public double? BottomMostSkinInfillExtendIntoPerimeterRatioOver { get; init; }

        public SolidInfillType BottomIntermediateSkinInfillPattern { get; init; }
        public SolidInfillType? BottomIntermediateSkinInfillPatternOver { get; init; }

        public double BottomIntermediateSkinExtrusionMultP { get; init; }
        public double? BottomIntermediateSkinExtrusionMultPOver { get; init; }

        public double BottomIntermediateSkinEWCoeff { get; init; }
        public double? BottomIntermediateSkinEWCoeffOver { get; init; }

        public double BottomIntermediateSkinEWMM { get; init; }
        public double? BottomIntermediateSkinEWMMOver { get; init; }

        public int BottomIntermediateSkinSpeed { get; init; }
        public int? BottomIntermediateSkinSpeedOver { get; init; }

        public double BottomIntermediateSkinInfillAngle { get; init; }
        public double? BottomIntermediateSkinInfillAngleOver { get; init; }

        public double BottomIntermediateSkinInfillAngleStep { get; init; }
        public double? BottomIntermediateSkinInfillAngleStepOver { get; init; }

        public double BottomIntermediateSkinInfillExtendIntoPerimeterRatio { get; init; }
        public double? BottomIntermediateSkinInfillExtendIntoPerimeterRatioOver { get; init; }

        public SolidInfillType BridgeInfillPattern { get; init; }
        public SolidInfillType? BridgeInfillPatternOver { get; init; }

        public double BridgeExtrusionMultP { get; init; }
        public double? BridgeExtrusionMultPOver { get; init; }

        public double BridgeEWCoeff { get; init; }
        public double? BridgeEWCoeffOver { get; init; }

        public double BridgeEWMM { get; init; }
        public double? BridgeEWMMOver { get; init; }

        public int BridgeSpeed { get; init; }
        public int? BridgeSpeedOver { get; init; }

        public double BridgeInfillAngle { get; init; }
        public double? BridgeInfillAngleOver { get; init; }

        public double BridgeInfillExtendIntoPerimeterRatio { get; init; }
        public double? BridgeInfillExtendIntoPerimeterRatioOver { get; init; }

        public SolidInfillType OverhangInfillPattern { get; init; }
        public SolidInfillType? OverhangInfillPatternOver { get; init; }

        public double OverhangExtrusionMultP { get; init; }
        public double? OverhangExtrusionMultPOver { get; init; }

        public double OverhangEWCoeff { get; init; }
        public double? OverhangEWCoeffOver { get; init; }
        
        public double OverhangEWMM { get; init; }
        public double ? OverhangEWMMOver { get; init; }

        public int OverhangSpeed { get; init; }
        public int? OverhangSpeedOver { get; init; }

        /// <summary>
        /// There are five fixed-step speeds, at 10, 25, 50, 75 and 100 percent by name, each with
        /// its own companion. They are separate ints, so nothing here keeps them in ascending
        /// order.
        /// </summary>
        public int Percent10OverhangSpeed { get; init; }
        public int? Percent10OverhangSpeedOver { get; init; }

        public int Percent25OverhangSpeed { get; init; }
        public int? Percent25OverhangSpeedOver { get; init; }

        public int Percent50OverhangSpeed { get; init; }
        public int? Percent50OverhangSpeedOver { get; init; }

        public int Percent75OverhangSpeed { get; init; }
        public int? Percent75OverhangSpeedOver { get; init; }

        public int Percent100OverhangSpeed { get; init; }
        public int? Percent100OverhangSpeedOver { get; init; }

        /// <summary>
        /// Flags like this default to false when omitted; only the nullable companion can express
        /// that no choice was made.
        /// </summary>
        public bool EnableSlowDownAtOverhang { get; init; }
        public bool? EnableSlowDownAtOverhangOver { get; init; }

        public bool EnableSlowDownAtPredictedWallCurl { get; init; }
        public bool? EnableSlowDownAtPredictedWallCurlOver { get; init; }

        public bool EnableWallSpeedSmoothing { get; init; }
        public bool? EnableWallSpeedSmoothingOver { get; init; }

        /// <summary>
        /// The coefficient is independent of EnableWallSpeedSmoothing and keeps its value whether
        /// that flag is true or false.
        /// </summary>
        public double WallSpeedSmoothingCoefficient { get; init; }
        public double? WallSpeedSmoothingCoefficientOver { get; init; }

        public bool EnableHeightSlowdown { get; init; }
        public bool? EnableHeightSlowdownOver { get; init; }

        /// <summary>
        /// Start and end height and speed form two independent pairs, and nothing here requires the
        /// start height to be below the end height.
        /// </summary>
        public double SlowdownStartHeight { get; init; }
        public double? SlowdownStartHeightOver { get; init; }

        public double SlowdownStartSpeed { get; init; }
        public double? SlowdownStartSpeedOver { get; init; }

        public double SlowdownEndHeight  { get; init; }

        public double? SlowdownEndHeightOver { get; init; }

        public double SlowdownEndSpeed { get; init; }
        public double? SlowdownEndSpeedOver {  get; init; }

        public double OverhangInfillAngle { get; init; }
        public double? OverhangInfillAngleOver { get; init; }

        public double OverhangInfillExtendIntoPerimeterRatio { get; init; }
        public double? OverhangInfillExtendIntoPerimeterRatioOver { get; init; }

        /// <summary>
        /// The replacement solid set repeats the same pattern, ExtrusionMultP, EWCoeff, EWMM and
        /// speed pairing used by the skin, bridge and overhang groups.
        /// </summary>
        public SolidInfillType ReplaceFiberPlasticSolidInfillPattern { get; init; }
        public SolidInfillType? ReplaceFiberPlasticSolidInfillPatternOver { get; init; }

        public double ReplaceFiberPlasticSolidExtrusionMultP { get; init; }
        public double? ReplaceFiberPlasticSolidExtrusionMultPOver { get; init; }
        public double ReplaceFiberPlasticSolidEWCoeff { get; init; }
        public double? ReplaceFiberPlasticSolidEWCoeffOver { get; init; }
        public double ReplaceFiberPlasticSolidEWMM { get; init; }
        public double? ReplaceFiberPlasticSolidEWMMOver { get; init; }
        public int ReplaceFiberPlasticSolidSpeed { get; init; }
        public int? ReplaceFiberPlasticSolidSpeedOver { get; init; }
        /// <summary>
        /// Like every angle in this record, this accepts any double, including negative values or
        /// values past 360, without normalization.
        /// </summary>
        public double ReplaceFiberPlasticSolidInfillAngle { get; init; }
        #endregion
    }
}
