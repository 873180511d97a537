/*
 * Declares part of a mutable settings record whose only content here is auto-properties, with no
 * logic, validation or cross-checks between values. The properties from ProfileEnable through
 * BottomSkinInfillAngleStep stand alone, and from NozzleContactRadius to the end every property
 * has a nullable partner with the same name plus "Over". Each partner can hold "no value" apart
 * from its plain property, which defaults to zero, false or the enum's zero value. Because this is
 * a record, equality and with-expressions cover these properties together with those declared in
 * the record's other parts.
 */
namespace Aura.Models.DTO.Settings;

using Aura.Models;
using Aura2.SettingsDB;
using Aura2.SettingsDB.Enums;
using Core.Json;
using g3;
using Lib.Json;
using Serialization;

/// <summary>
/// The ProfileDTO.
/// </summary>
public partial record ProfileDTO
{
    /// <summary>
    /// The unpaired properties from here to BottomSkinInfillAngleStep have no "Over" partner, so
    /// they can never be in a "not set" state and simply read zero or false until assigned.
    /// </summary>
    public bool ProfileEnable { get; set; }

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

    public double TopIntermediateSkinInfillAngleStep { get; set; }

    public double BottomSkinInfillAngleStep { get; set; }

    /// <summary>
    /// From here to the end, every property has a nullable "Over" partner. A new instance therefore
    /// has NozzleContactRadius = 0 but NozzleContactRadiusOver = null, so a reader can tell "never
    /// assigned" apart from an explicit 0 only through the partner.
    /// </summary>
    public double NozzleContactRadius { get; set; }

    public double? NozzleContactRadiusOver { get; set; }

    public double NozzleContactRadiusExtended { get; set; }

    public double? NozzleContactRadiusExtendedOver { get; set; }

    /// <summary>
    /// Pattern properties use the SolidInfillType enum, and the nullable form adds a null state on
    /// top of the enum's members; nothing here restricts either to defined members.
    /// </summary>
    public SolidInfillType BottomMostSkinInfillPattern { get; set; }

    public SolidInfillType? BottomMostSkinInfillPatternOver { get; set; }

    public double BottomMostSkinExtrusionMultP { get; set; }

    public double? BottomMostSkinExtrusionMultPOver { get; set; }

    public double BottomMostSkinEWCoeff { get; set; }

    public double? BottomMostSkinEWCoeffOver { get; set; }

    public double BottomMostSkinEWMM { get; set; }

    public double? BottomMostSkinEWMMOver { get; set; }

    /// <summary>
    /// Speed settings in this record are int while widths, multipliers, angles and ratios are
    /// double, so fractional speeds cannot be stored in these properties.
    /// </summary>
    public int BottomMostSkinSpeed { get; set; }

    public int? BottomMostSkinSpeedOver { get; set; }

    public double BottomMostSkinInfillAngle { get; set; }

    public double? BottomMostSkinInfillAngleOver { get; set; }

    public double BottomMostSkinInfillExtendIntoPerimeterRatio { get; set; }

    public double? BottomMostSkinInfillExtendIntoPerimeterRatioOver { get; set; }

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

    /// <summary>
    /// Bridge, overhang and the other skin groups repeat the same set of pattern, extrusion
    /// multiplier, EW coefficient, EWMM, speed, angle and extend ratio properties, each with its
    /// own nullable partner.
    /// </summary>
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
    /// These five speeds are independent ints; nothing here keeps them ordered, e.g.
    /// Percent100OverhangSpeed may be set above Percent10OverhangSpeed.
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
    /// Each bool flag pairs with a bool? partner, giving three states in total: true, false, or
    /// null when the partner has never been assigned.
    /// </summary>
    public bool EnableSlowDownAtOverhang { get; set; }

    public bool? EnableSlowDownAtOverhangOver { get; set; }

    public bool EnableSlowDownAtPredictedWallCurl { get; set; }

    public bool? EnableSlowDownAtPredictedWallCurlOver { get; set; }

    public bool EnableWallSpeedSmoothing { get; set; }

    public bool? EnableWallSpeedSmoothingOver { get; set; }

    /// <summary>
    /// The coefficient is stored as given, with no range enforced here, whatever the value of
    /// EnableWallSpeedSmoothing.
    /// </summary>
    public double WallSpeedSmoothingCoefficient { get; set; }

    public double? WallSpeedSmoothingCoefficientOver { get; set; }

    public bool EnableSlowDownAtShortPrintTimeLayer { get; set; }

    public bool? EnableSlowDownAtShortPrintTimeLayerOver { get; set; }

    public double MinPrintSpeedForSlowDownAtShortPrintTimeLayer { get; set; }

    public double? MinPrintSpeedForSlowDownAtShortPrintTimeLayerOver { get; set; }

    public bool EnableHeightSlowdown { get; set; }

    public bool? EnableHeightSlowdownOver { get; set; }

    /// <summary>
    /// The height slowdown start and end heights and speeds are four separate doubles, and nothing
    /// here requires SlowdownStartHeight to be below SlowdownEndHeight; they are stored whether or
    /// not EnableHeightSlowdown is true.
    /// </summary>
    public double SlowdownStartHeight { get; set; }

    public double? SlowdownStartHeightOver { get; set; }

    public double SlowdownStartSpeed { get; set; }

    public double? SlowdownStartSpeedOver { get; set; }

    public double SlowdownEndHeight { get; set; }

    public double? SlowdownEndHeightOver { get; set; }

    public double SlowdownEndSpeed { get; set; }

    public double? SlowdownEndSpeedOver { get; set; }

    /// <summary>
    /// The overhang angle and extend ratio sit apart from the other overhang members but form pairs
    /// in the same way.
    /// </summary>
    public double OverhangInfillAngle { get; set; }

    public double? OverhangInfillAngleOver { get; set; }

    public double OverhangInfillExtendIntoPerimeterRatio { get; set; }

    public double? OverhangInfillExtendIntoPerimeterRatioOver { get; set; }

    /// <summary>
    /// The ReplaceFiberPlasticSolid group, like BottomIntermediateSkin, also carries an angle step
    /// with its own nullable partner.
    /// </summary>
    public SolidInfillType ReplaceFiberPlasticSolidInfillPattern { get; set; }

    public SolidInfillType? ReplaceFiberPlasticSolidInfillPatternOver { get; set; }

    public double ReplaceFiberPlasticSolidExtrusionMultP { get; set; }

    public double? ReplaceFiberPlasticSolidExtrusionMultPOver { get; set; }

    public double ReplaceFiberPlasticSolidEWCoeff { get; set; }

    public double? ReplaceFiberPlasticSolidEWCoeffOver { get; set; }

    public double ReplaceFiberPlasticSolidEWMM { get; set; }

    public double? ReplaceFiberPlasticSolidEWMMOver { get; set; }

    public int ReplaceFiberPlasticSolidSpeed { get; set; }

    public int? ReplaceFiberPlasticSolidSpeedOver { get; set; }

    public double ReplaceFiberPlasticSolidInfillAngle { get; set; }

    public double? ReplaceFiberPlasticSolidInfillAngleOver { get; set; }

    public double ReplaceFiberPlasticSolidInfillAngleStep { get; set; }

    public double? ReplaceFiberPlasticSolidInfillAngleStepOver { get; set; }
}
