using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using Aura2.SettingsDB.Enums;

namespace Aura.Models.DTO.Settings.TypedProfiles;

public partial record SpeedyProfileDTO : ProfileBaseDTO
{

	/// <summary>
	/// Nullable with no non-override partner in this record, so null here means the value is not
	/// set.
	/// </summary>
	public double? SeamDistributionPositionOffsetPlastic { get; init; }

	/// <summary>
	/// 'Brim external width'.
	/// </summary>
	public double BrimEWMM { get; init; }

	/// <summary>
	/// 'External width for: InfillA Cellular'.
	/// </summary>
	public double InfillPCellularEWMM { get; init; }

	/// <summary>
	/// 'Outer external width'.
	/// </summary>
	public double Inset0EWMM { get; init; }

	/// <summary>
	/// 'Support interface external width'.
	/// </summary>
	public double SupportInterfaceEWMM { get; init; }

	/// <summary>
	/// 'Inner external width'.
	/// </summary>
	public double InsetXPEWMM { get; init; }

	/// <summary>
	/// 'External width for: Support'.
	/// </summary>
	public double SupportEWMM { get; init; }

	/// <summary>
	/// 'External width for: InfillP'.
	/// </summary>
	public double InfillPSolidEWMM { get; init; }

	/// <summary>
	/// 'Topmost skin external width'.
	/// </summary>
	public double TopMostSkinEWMM { get; init; }

	/// <summary>
	/// 'Top intermediate skin external width'.
	/// </summary>
	public double TopIntermediateSkinEWMM { get; init; }

	/// <summary>
	/// 'Bottom skin external width'.
	/// </summary>
	public double BottomSkinEWMM { get; init; }

	/// <summary>
	/// 'External width for: InfillP Micro'.
	/// </summary>
	public double InfillPMicroEWMM { get; init; }

	/// <summary>
	/// 'Angle step for top intermediate skin'.
	/// </summary>
	public double TopIntermediateSkinInfillAngleStep { get; init; }

	/// <summary>
	/// 'Angle step for bottom skin'.
	/// </summary>
	public double BottomSkinInfillAngleStep { get; init; }

	/// <summary>
	/// 'Type of infill for: Bottommost skin'.
	/// </summary>
	public SolidInfillType BottomMostSkinInfillPattern { get; init; }

	/// <summary>
	/// Nullable companion of BottomMostSkinInfillPattern. Null means no override is given. The same
	/// "Over" pairing, with null meaning "not overridden", runs through the skin, bridge, overhang,
	/// slowdown and replace-fiber settings below.
	/// </summary>
	public SolidInfillType? BottomMostSkinInfillPatternOver { get; init; }

	/// <summary>
	/// 'Flow multiplier for: Bottommost skin'.
	/// </summary>
	public double BottomMostSkinExtrusionMultP { get; init; }

	public double? BottomMostSkinExtrusionMultPOver { get; init; }

	/// <summary>
	/// 'EW coefficient for: Bottommost skin'.
	/// </summary>
	public double BottomMostSkinEWCoeff { get; init; }

	public double? BottomMostSkinEWCoeffOver { get; init; }

	/// <summary>
	/// 'External width for: Bottommost skin'.
	/// </summary>
	public double BottomMostSkinEWMM { get; init; }

	public double? BottomMostSkinEWMMOver { get; init; }

	/// <summary>
	/// 'Speed for: Bottommost skin'.
	/// </summary>
	public int BottomMostSkinSpeed { get; init; }

	/// <summary>
	/// Speed overrides are int? to match their int base values. A fractional speed cannot be stored
	/// here, while the slowdown speeds below are double.
	/// </summary>
	public int? BottomMostSkinSpeedOver { get; init; }

	/// <summary>
	/// 'Infill angle for: Bottommost skin'.
	/// </summary>
	public double BottomMostSkinInfillAngle { get; init; }

	public double? BottomMostSkinInfillAngleOver { get; init; }

	/// <summary>
	/// 'Solid infill line width extension for: Bottommost skin'.
	/// </summary>
	public double BottomMostSkinInfillExtendIntoPerimeterRatio { get; init; }

	public double? BottomMostSkinInfillExtendIntoPerimeterRatioOver { get; init; }

	/// <summary>
	/// 'Type of infill for: Bottom intermediate skin'.
	/// </summary>
	public SolidInfillType BottomIntermediateSkinInfillPattern { get; init; }

	public SolidInfillType? BottomIntermediateSkinInfillPatternOver { get; init; }

	/// <summary>
	/// 'Flow multiplier for: Bottom intermediate skin'.
	/// </summary>
	public double BottomIntermediateSkinExtrusionMultP { get; init; }

	public double? BottomIntermediateSkinExtrusionMultPOver { get; init; }

	/// <summary>
	/// 'EW coefficient for: Bottom intermediate skin'.
	/// </summary>
	public double BottomIntermediateSkinEWCoeff { get; init; }

	public double? BottomIntermediateSkinEWCoeffOver { get; init; }

	/// <summary>
	/// 'External width for: Bottom intermediate skin'.
	/// </summary>
	public double BottomIntermediateSkinEWMM { get; init; }

	public double? BottomIntermediateSkinEWMMOver { get; init; }

	/// <summary>
	/// 'Speed for: Bottom intermediate skin'.
	/// </summary>
	public int BottomIntermediateSkinSpeed { get; init; }

	public int? BottomIntermediateSkinSpeedOver { get; init; }

	/// <summary>
	/// 'Infill angle for: Bottom intermediate skin'.
	/// </summary>
	public double BottomIntermediateSkinInfillAngle { get; init; }

	public double? BottomIntermediateSkinInfillAngleOver { get; init; }

	/// <summary>
	/// 'Angle step for: Bottom intermediate skin'.
	/// </summary>
	public double BottomIntermediateSkinInfillAngleStep { get; init; }

	public double? BottomIntermediateSkinInfillAngleStepOver { get; init; }

	/// <summary>
	/// 'Solid infill line width extension for: Bottom intermediate skin'.
	/// </summary>
	public double BottomIntermediateSkinInfillExtendIntoPerimeterRatio { get; init; }

	public double? BottomIntermediateSkinInfillExtendIntoPerimeterRatioOver { get; init; }

	/// <summary>
	/// 'Infill type for bridge solid shells'.
	/// </summary>
	public SolidInfillType BridgeInfillPattern { get; init; }

	public SolidInfillType? BridgeInfillPatternOver { get; init; }

	/// <summary>
	/// 'Flow multiplier for: Bridge'.
	/// </summary>
	public double BridgeExtrusionMultP { get; init; }

	public double? BridgeExtrusionMultPOver { get; init; }

	/// <summary>
	/// 'EW coefficient for: Bridge'.
	/// </summary>
	public double BridgeEWCoeff { get; init; }

	public double? BridgeEWCoeffOver { get; init; }

	/// <summary>
	/// 'External width for: Bridge'.
	/// </summary>
	public double BridgeEWMM { get; init; }

	public double? BridgeEWMMOver { get; init; }

	/// <summary>
	/// 'Speed for: Bridge'.
	/// </summary>
	public int BridgeSpeed { get; init; }

	public int? BridgeSpeedOver { get; init; }

	/// <summary>
	/// 'Infill angle for: Bridge'.
	/// </summary>
	public double BridgeInfillAngle { get; init; }

	public double? BridgeInfillAngleOver { get; init; }

	/// <summary>
	/// 'Solid infill line width extension for: Bridge'.
	/// </summary>
	public double BridgeInfillExtendIntoPerimeterRatio { get; init; }

	public double? BridgeInfillExtendIntoPerimeterRatioOver { get; init; }

	/// <summary>
	/// 'Type of infill for: Overhang'.
	/// </summary>
	public SolidInfillType OverhangInfillPattern { get; init; }

	public SolidInfillType? OverhangInfillPatternOver { get; init; }

	/// <summary>
	/// 'Flow multiplier for: Overhang'.
	/// </summary>
	public double OverhangExtrusionMultP { get; init; }

	public double? OverhangExtrusionMultPOver { get; init; }

	/// <summary>
	/// 'EW coefficient for: Overhang'.
	/// </summary>
	public double OverhangEWCoeff { get; init; }

	public double? OverhangEWCoeffOver { get; init; }

	/// <summary>
	/// 'External width for: Overhang'.
	/// </summary>
	public double OverhangEWMM { get; init; }

	public double? OverhangEWMMOver { get; init; }

	/// <summary>
	/// 'Speed for: Overhang'.
	/// </summary>
	public int OverhangSpeed { get; init; }

	public int? OverhangSpeedOver { get; init; }

	/// <summary>
	/// 'Speed for overhang areas 10-25% 'covered''.
	/// </summary>
	public int Percent10OverhangSpeed { get; init; }

	/// <summary>
	/// The five Percent*OverhangSpeed pairs each cover one coverage band, 10-25, 25-50, 50-75,
	/// 75-90 and 90-100 percent. The number in each name is the lower bound of its band; for
	/// example, Percent75 covers 75-90%.
	/// </summary>
	public int? Percent10OverhangSpeedOver { get; init; }

	/// <summary>
	/// 'Speed for overhang areas 25-50% 'covered''.
	/// </summary>
	public int Percent25OverhangSpeed { get; init; }

	public int? Percent25OverhangSpeedOver { get; init; }

	/// <summary>
	/// 'Speed for overhang areas 50-75% 'covered''.
	/// </summary>
	public int Percent50OverhangSpeed { get; init; }

	public int? Percent50OverhangSpeedOver { get; init; }

	/// <summary>
	/// 'Speed for overhang areas 75-90% 'covered''.
	/// </summary>
	public int Percent75OverhangSpeed { get; init; }

	public int? Percent75OverhangSpeedOver { get; init; }

	/// <summary>
	/// 'Speed for overhang areas 90-100% 'covered''.
	/// </summary>
	public int Percent100OverhangSpeed { get; init; }

	public int? Percent100OverhangSpeedOver { get; init; }

	/// <summary>
	/// 'Slow down line speed for: Overhang'.
	/// </summary>
	public bool EnableSlowDownAtOverhang { get; init; }

	public bool? EnableSlowDownAtOverhangOver { get; init; }

	/// <summary>
	/// 'Slow down line speed for: PredictedWallCurl'.
	/// </summary>
	public bool EnableSlowDownAtPredictedWallCurl { get; init; }

	public bool? EnableSlowDownAtPredictedWallCurlOver { get; init; }

	/// <summary>
	/// 'Smooth wall print speed'.
	/// </summary>
	public bool EnableWallSpeedSmoothing { get; init; }

	public bool? EnableWallSpeedSmoothingOver { get; init; }

	/// <summary>
	/// 'Wall smoothing coefficient'.
	/// </summary>
	public double WallSpeedSmoothingCoefficient { get; init; }

	public double? WallSpeedSmoothingCoefficientOver { get; init; }

	/// <summary>
	/// 'Height-based Slowdown'.
	/// </summary>
	public bool EnableHeightSlowdown { get; init; }

	/// <summary>
	/// EnableHeightSlowdown is kept apart from the four height and speed values that follow. Those
	/// values stay stored even when slowdown is off.
	/// </summary>
	public bool? EnableHeightSlowdownOver { get; init; }

	/// <summary>
	/// 'Slow down from'.
	/// </summary>
	public double SlowdownStartHeight { get; init; }

	/// <summary>
	/// SlowdownStartHeight/SlowdownStartSpeed and SlowdownEndHeight/SlowdownEndSpeed form two
	/// endpoints. Nothing in this record enforces that the start height lies below the end height.
	/// </summary>
	public double? SlowdownStartHeightOver { get; init; }

	/// <summary>
	/// 'Start speed'.
	/// </summary>
	public double SlowdownStartSpeed { get; init; }

	public double? SlowdownStartSpeedOver { get; init; }

	/// <summary>
	/// 'Slow down to'.
	/// </summary>
	public double SlowdownEndHeight { get; init; }

	public double? SlowdownEndHeightOver { get; init; }

	/// <summary>
	/// 'End speed'.
	/// </summary>
	public double SlowdownEndSpeed { get; init; }

	public double? SlowdownEndSpeedOver { get; init; }

	/// <summary>
	/// 'Infill angle for: Overhang'.
	/// </summary>
	public double OverhangInfillAngle { get; init; }

	public double? OverhangInfillAngleOver { get; init; }

	/// <summary>
	/// 'Solid infill line width extension for: Overhang'.
	/// </summary>
	public double OverhangInfillExtendIntoPerimeterRatio { get; init; }

	public double? OverhangInfillExtendIntoPerimeterRatioOver { get; init; }

	/// <summary>
	/// 'Solid infill pattern to replace fiber'.
	/// </summary>
	public SolidInfillType ReplaceFiberPlasticSolidInfillPattern { get; init; }

	/// <summary>
	/// The replace-fiber solid infill has no EW coefficient pair, unlike the skin, bridge and
	/// overhang groups. It does have an angle step, which the bridge and overhang groups lack.
	/// </summary>
	public SolidInfillType? ReplaceFiberPlasticSolidInfillPatternOver { get; init; }

	/// <summary>
	/// 'Flow multiplier for: Solid infill: replace fiber'.
	/// </summary>
	public double ReplaceFiberPlasticSolidExtrusionMultP { get; init; }

	public double? ReplaceFiberPlasticSolidExtrusionMultPOver { get; init; }

	/// <summary>
	/// 'External width for: Solid infill: replace fiber'.
	/// </summary>
	public double ReplaceFiberPlasticSolidEWMM { get; init; }

	public double? ReplaceFiberPlasticSolidEWMMOver { get; init; }

	/// <summary>
	/// 'Speed for: Solid infill: replace fiber'.
	/// </summary>
	public int ReplaceFiberPlasticSolidSpeed { get; init; }

	public int? ReplaceFiberPlasticSolidSpeedOver { get; init; }

	/// <summary>
	/// 'Infill angle for: Solid infill: replace fiber'.
	/// </summary>
	public double ReplaceFiberPlasticSolidInfillAngle { get; init; }

	public double? ReplaceFiberPlasticSolidInfillAngleOver { get; init; }

	/// <summary>
	/// 'Infill angle step for: Solid infill: replace fiber'.
	/// </summary>
	public double ReplaceFiberPlasticSolidInfillAngleStep { get; init; }

	public double? ReplaceFiberPlasticSolidInfillAngleStepOver { get; init; }

	/// <summary>
	/// 'Solid infill line width extension for: Solid infill: replace fiber'.
	/// </summary>
	public double ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatio { get; init; }

	public double? ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatioOver { get; init; }

	/// <summary>
	/// 'Use microinfill on the first backlog topmost skin layers'.
	/// </summary>
	public bool TopUseMicroInfill { get; init; }

	/// <summary>
	/// 'FlowLabel external width'.
	/// </summary>
	public double PlasticFLEWMM { get; init; }

	/// <summary>
	/// Reads the older JSON name "InfillPMicroInfillExtension" and stores it into
	/// InfillPMicroInfillExtendIntoPerimeterRatio, so profiles saved under the old name still load.
	/// The property is only a bridge for deserialization and holds no state of its own.
	/// </summary>
	[JsonPropertyName(name: "InfillPMicroInfillExtension")]
	[JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
	public double? LegacyInfillPMicroInfillExtension
	{
		// The getter always returns null, and with WhenWritingNull the legacy name is never
		// written back. Serialized output therefore carries only the newer property, and a
		// load-then-save round trip drops the old name.
		get { return null; }
		init
		{
			// A JSON null or an absent field leaves the newer value alone. Without this check, an
			// explicit null under the old name would overwrite a value already read from the newer
			// field.
			if (value is not null)
			{
				// The value is known to be non-null here, so "?? 0" never takes effect and a
				// legacy 0.5 becomes a ratio of 0.5. If both the old and new names appear in one
				// document, whichever the deserializer assigns last wins.
				this.InfillPMicroInfillExtendIntoPerimeterRatio = value ?? 0;
			}
		}
	}

	/// <summary>
	/// Reads the older JSON name "InfillPMicroInfillExtensionOver" into the override
	/// InfillPMicroInfillExtendIntoPerimeterRatioOver. Like the base legacy field, it is read and
	/// never written.
	/// </summary>
	[JsonPropertyName(name: "InfillPMicroInfillExtensionOver")]
	[JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
	public double? LegacyInfillPMicroInfillExtensionOver
	{
		// Always null, so the legacy override name is left out of serialized output.
		get { return null; }
		init
		{
			// Only a non-null legacy value replaces the override. A null leaves any override
			// already set through the newer name in place instead of clearing it.
			if (value is not null)
			{
				// The nullable value is copied as-is, so a legacy override of 0 stays 0 and still
				// counts as an override.
				this.InfillPMicroInfillExtendIntoPerimeterRatioOver = value;
			}
		}
	}
}
