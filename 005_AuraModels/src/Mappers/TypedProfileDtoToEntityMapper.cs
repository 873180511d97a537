/*
 * Turns typed Speedy, ReinForced and Fortified profile payloads into new entity objects and
 * rejects values the profile limits do not allow. Each public Map overload goes through one shared
 * generic path. That path checks the payload's print mode and creates the entity. It copies
 * same-named properties by reflection, then overwrites the support settings with payload values or
 * limit defaults, stamps the expected print mode and runs the support validators. Speedy then
 * fills its replace-fiber plastic solid fields, and Speedy and ReinForced finish with a
 * height-slowdown check. The static helpers share no state, each builds its own ProfileLimits, and
 * the checks written here throw ArgumentOutOfRangeException, so a rejected payload yields no
 * entity.
 */
using System.Reflection;
using Aura.Models.DTO.Settings.TypedProfiles;
using Aura.Models.Entities;
using Aura.Models.Entities.TypedProfiles;
using Aura.Models.Limits;

namespace Aura.Models.Mappers;

/// <summary>
/// Maps typed API profile payloads to persisted print-mode profile entities.
/// </summary>
public class TypedProfileDtoToEntityMapper
{
	/// <summary>
	/// Maps a typed SpeedyProfile API payload.
	/// </summary>
	public virtual SpeedyProfileEntity Map(SpeedyProfileDTO dto)
	{
		// MapToEntity throws ArgumentNullException for a null payload. It accepts a blank
		// PrintMode but throws for any other value than 'Speedy', and it stores 'Speedy' on the
		// entity either way. By the time it returns, ValidateSupportSettings has already run, so
		// support validation happens before the replace-fiber defaults below are filled in.
		var result = MapToEntity<SpeedyProfileDTO, SpeedyProfileEntity>(dto, "Speedy");
		// Must run after MapToEntity because it reads the copied replace-fiber values and treats
		// zero as omitted. It runs before the height-slowdown check, which reads none of the
		// fields it changes.
		ApplyReplaceFiberPlasticSolidDefaults(result);
		// Checks the slowdown base values together with their Over counterparts; the entity is
		// only returned after this call completes.
		ValidateHeightSlowdown(result);
		return result;
	}

	/// <summary>
	/// Maps a typed ReinForcedProfile API payload.
	/// </summary>
	public virtual ReinForcedProfileEntity Map(ReinForcedProfileDTO dto)
	{
		// Same generic path with 'ReinForced' as the required mode; unlike Speedy, no
		// replace-fiber defaults are filled before the height-slowdown check.
		var result = MapToEntity<ReinForcedProfileDTO, ReinForcedProfileEntity>(dto, "ReinForced");
		ValidateHeightSlowdown(result);
		return result;
	}

	/// <summary>
	/// Maps a typed FortifiedProfile API payload.
	/// </summary>
	public virtual FortifiedProfileEntity Map(FortifiedProfileDTO dto)
	{
		// Fortified gets only the shared copy, defaulting and support validation; no
		// height-slowdown check is made for it here.
		return MapToEntity<FortifiedProfileDTO, FortifiedProfileEntity>(dto, "Fortified");
	}

	/// <summary>
	/// Copies common typed profile DTO properties into the matching persisted profile entity.
	/// </summary>
	private static TEntity MapToEntity<TDto, TEntity>(TDto dto, string expectedPrintMode)
		where TDto : ProfileBaseDTO
		where TEntity : ProfileBaseEntity, new()
	{
		ArgumentNullException.ThrowIfNull(dto);
		ValidatePrintMode(dto.PrintMode, expectedPrintMode);

		var entity = new TEntity();
		CopyMatchingProperties(dto, entity);
		ApplySupportDefaults(dto, entity);
		entity.PrintMode = expectedPrintMode;
		ValidateSupportSettings(entity);

		return entity;
	}

	/// <summary>
	/// Applies profile-limit defaults for support properties omitted by the typed API DTO.
	/// </summary>
	private static void ApplySupportDefaults(ProfileBaseDTO dto, ProfileBaseEntity entity)
	{
		// This instance is read only for its DefaultValue entries; the validating helpers further
		// down are called on the type itself.
		var limits = new ProfileLimits();

		// Runs after the reflection copy in MapToEntity, so each assignment here replaces whatever
		// that copy wrote under the same name. A null payload value takes the limit default, so an
		// omitted SupportObjectFirstLayerGap becomes
		// limits.SupportObjectFirstLayerGap.DefaultValue, while a sent value, even zero, is kept.
		entity.SupportObjectFirstLayerGap = dto.SupportObjectFirstLayerGap ?? limits.SupportObjectFirstLayerGap.DefaultValue;
		// Override fields are copied as sent with no default, so a null override stays null; the
		// validators later resolve the effective value as override when set, otherwise base.
		entity.SupportObjectFirstLayerGapOver = dto.SupportObjectFirstLayerGapOver;

		// The hybrid group follows the same rule pair by pair: the base value comes from the
		// payload or the limit default, and the override passes through unchanged with no range
		// check at this point.
		entity.HybridSupportMode = dto.HybridSupportMode ?? limits.HybridSupportMode.DefaultValue;
		entity.HybridSupportModeOver = dto.HybridSupportModeOver;
		entity.HybridSupportOnBuildPlateOnly = dto.HybridSupportOnBuildPlateOnly ?? limits.HybridSupportOnBuildPlateOnly.DefaultValue;
		entity.HybridSupportOnBuildPlateOnlyOver = dto.HybridSupportOnBuildPlateOnlyOver;
		entity.HybridSupportThresholdAngleDegree = dto.HybridSupportThresholdAngleDegree ?? limits.HybridSupportThresholdAngleDegree.DefaultValue;
		entity.HybridSupportThresholdAngleDegreeOver = dto.HybridSupportThresholdAngleDegreeOver;
		entity.HybridSupportCriticalRegionsOnly = dto.HybridSupportCriticalRegionsOnly ?? limits.HybridSupportCriticalRegionsOnly.DefaultValue;
		entity.HybridSupportCriticalRegionsOnlyOver = dto.HybridSupportCriticalRegionsOnlyOver;
		entity.HybridSupportRemoveSmallOverhangs = dto.HybridSupportRemoveSmallOverhangs ?? limits.HybridSupportRemoveSmallOverhangs.DefaultValue;
		entity.HybridSupportRemoveSmallOverhangsOver = dto.HybridSupportRemoveSmallOverhangsOver;
		entity.HybridSupportExpansion = dto.HybridSupportExpansion ?? limits.HybridSupportExpansion.DefaultValue;
		entity.HybridSupportExpansionOver = dto.HybridSupportExpansionOver;
		entity.HybridSupportXYDistance = dto.HybridSupportXYDistance ?? limits.HybridSupportXYDistance.DefaultValue;
		entity.HybridSupportXYDistanceOver = dto.HybridSupportXYDistanceOver;
		entity.HybridSupportTopZDistance = dto.HybridSupportTopZDistance ?? limits.HybridSupportTopZDistance.DefaultValue;
		entity.HybridSupportTopZDistanceOver = dto.HybridSupportTopZDistanceOver;
		entity.HybridSupportBottomZDistance = dto.HybridSupportBottomZDistance ?? limits.HybridSupportBottomZDistance.DefaultValue;
		entity.HybridSupportBottomZDistanceOver = dto.HybridSupportBottomZDistanceOver;
		entity.HybridSupportUseIndependentLayerHeight = dto.HybridSupportUseIndependentLayerHeight ?? limits.HybridSupportUseIndependentLayerHeight.DefaultValue;
		entity.HybridSupportUseIndependentLayerHeightOver = dto.HybridSupportUseIndependentLayerHeightOver;
		entity.HybridSupportMinLayerHeight = dto.HybridSupportMinLayerHeight ?? limits.HybridSupportMinLayerHeight.DefaultValue;
		entity.HybridSupportMinLayerHeightOver = dto.HybridSupportMinLayerHeightOver;
		entity.HybridSupportMaxLayerHeight = dto.HybridSupportMaxLayerHeight ?? limits.HybridSupportMaxLayerHeight.DefaultValue;
		entity.HybridSupportMaxLayerHeightOver = dto.HybridSupportMaxLayerHeightOver;
		entity.HybridSupportGenerateTopInterface = dto.HybridSupportGenerateTopInterface ?? limits.HybridSupportGenerateTopInterface.DefaultValue;
		entity.HybridSupportGenerateTopInterfaceOver = dto.HybridSupportGenerateTopInterfaceOver;
		entity.HybridSupportTopInterfaceLayerCount = dto.HybridSupportTopInterfaceLayerCount ?? limits.HybridSupportTopInterfaceLayerCount.DefaultValue;
		entity.HybridSupportTopInterfaceLayerCountOver = dto.HybridSupportTopInterfaceLayerCountOver;
		entity.HybridSupportGenerateBottomInterface = dto.HybridSupportGenerateBottomInterface ?? limits.HybridSupportGenerateBottomInterface.DefaultValue;
		entity.HybridSupportGenerateBottomInterfaceOver = dto.HybridSupportGenerateBottomInterfaceOver;
		entity.HybridSupportBottomInterfaceLayerCount = dto.HybridSupportBottomInterfaceLayerCount ?? limits.HybridSupportBottomInterfaceLayerCount.DefaultValue;
		entity.HybridSupportBottomInterfaceLayerCountOver = dto.HybridSupportBottomInterfaceLayerCountOver;
		entity.HybridTreeSupportBranchDistance = dto.HybridTreeSupportBranchDistance ?? limits.HybridTreeSupportBranchDistance.DefaultValue;
		entity.HybridTreeSupportBranchDistanceOver = dto.HybridTreeSupportBranchDistanceOver;
		entity.HybridTreeSupportBranchDiameter = dto.HybridTreeSupportBranchDiameter ?? limits.HybridTreeSupportBranchDiameter.DefaultValue;
		entity.HybridTreeSupportBranchDiameterOver = dto.HybridTreeSupportBranchDiameterOver;
		entity.HybridTreeSupportBranchAngle = dto.HybridTreeSupportBranchAngle ?? limits.HybridTreeSupportBranchAngle.DefaultValue;
		entity.HybridTreeSupportBranchAngleOver = dto.HybridTreeSupportBranchAngleOver;
		entity.HybridTreeSupportBranchDiameterAngle = dto.HybridTreeSupportBranchDiameterAngle ?? limits.HybridTreeSupportBranchDiameterAngle.DefaultValue;
		entity.HybridTreeSupportBranchDiameterAngleOver = dto.HybridTreeSupportBranchDiameterAngleOver;
		entity.HybridTreeSupportBodyInfillType = dto.HybridTreeSupportBodyInfillType ?? limits.HybridTreeSupportBodyInfillType.DefaultValue;
		entity.HybridTreeSupportBodyInfillTypeOver = dto.HybridTreeSupportBodyInfillTypeOver;
		entity.HybridTreeSupportBodyFillDensity = dto.HybridTreeSupportBodyFillDensity ?? limits.HybridTreeSupportBodyFillDensity.DefaultValue;
		entity.HybridTreeSupportBodyFillDensityOver = dto.HybridTreeSupportBodyFillDensityOver;
		entity.HybridTreeSupportBodyFillAngle = dto.HybridTreeSupportBodyFillAngle ?? limits.HybridTreeSupportBodyFillAngle.DefaultValue;
		entity.HybridTreeSupportBodyFillAngleOver = dto.HybridTreeSupportBodyFillAngleOver;
		entity.HybridTreeSupportBodyFillAngleStep = dto.HybridTreeSupportBodyFillAngleStep ?? limits.HybridTreeSupportBodyFillAngleStep.DefaultValue;
		entity.HybridTreeSupportBodyFillAngleStepOver = dto.HybridTreeSupportBodyFillAngleStepOver;
		entity.HybridTreeSupportWallCount = dto.HybridTreeSupportWallCount ?? limits.HybridTreeSupportWallCount.DefaultValue;
		entity.HybridTreeSupportWallCountOver = dto.HybridTreeSupportWallCountOver;
		entity.HybridClassicSupportBodyInfillType = dto.HybridClassicSupportBodyInfillType ?? limits.HybridClassicSupportBodyInfillType.DefaultValue;
		entity.HybridClassicSupportBodyInfillTypeOver = dto.HybridClassicSupportBodyInfillTypeOver;
		entity.HybridClassicSupportBasePatternSpacing = dto.HybridClassicSupportBasePatternSpacing ?? limits.HybridClassicSupportBasePatternSpacing.DefaultValue;
		entity.HybridClassicSupportBasePatternSpacingOver = dto.HybridClassicSupportBasePatternSpacingOver;
		entity.HybridClassicSupportBaseFillAngle = dto.HybridClassicSupportBaseFillAngle ?? limits.HybridClassicSupportBaseFillAngle.DefaultValue;
		entity.HybridClassicSupportBaseFillAngleOver = dto.HybridClassicSupportBaseFillAngleOver;
		entity.HybridClassicSupportWallCount = dto.HybridClassicSupportWallCount ?? limits.HybridClassicSupportWallCount.DefaultValue;
		entity.HybridClassicSupportWallCountOver = dto.HybridClassicSupportWallCountOver;
		entity.HybridTreeInterfaceSupportInfillType = dto.HybridTreeInterfaceSupportInfillType ?? limits.HybridTreeInterfaceSupportInfillType.DefaultValue;
		entity.HybridTreeInterfaceSupportInfillTypeOver = dto.HybridTreeInterfaceSupportInfillTypeOver;
		entity.HybridTreeSupportInterfaceFillAngle = dto.HybridTreeSupportInterfaceFillAngle ?? limits.HybridTreeSupportInterfaceFillAngle.DefaultValue;
		entity.HybridTreeSupportInterfaceFillAngleOver = dto.HybridTreeSupportInterfaceFillAngleOver;
		entity.HybridTreeSupportInterfaceFillAngleStep = dto.HybridTreeSupportInterfaceFillAngleStep ?? limits.HybridTreeSupportInterfaceFillAngleStep.DefaultValue;
		entity.HybridTreeSupportInterfaceFillAngleStepOver = dto.HybridTreeSupportInterfaceFillAngleStepOver;
		entity.HybridTreeSupportTopInterfaceSpacing = dto.HybridTreeSupportTopInterfaceSpacing ?? limits.HybridTreeSupportTopInterfaceSpacing.DefaultValue;
		entity.HybridTreeSupportTopInterfaceSpacingOver = dto.HybridTreeSupportTopInterfaceSpacingOver;
		entity.HybridTreeSupportBottomInterfaceSpacing = dto.HybridTreeSupportBottomInterfaceSpacing ?? limits.HybridTreeSupportBottomInterfaceSpacing.DefaultValue;
		entity.HybridTreeSupportBottomInterfaceSpacingOver = dto.HybridTreeSupportBottomInterfaceSpacingOver;
		entity.HybridClassicInterfaceSupportInfillType = dto.HybridClassicInterfaceSupportInfillType ?? limits.HybridClassicInterfaceSupportInfillType.DefaultValue;
		entity.HybridClassicInterfaceSupportInfillTypeOver = dto.HybridClassicInterfaceSupportInfillTypeOver;
		entity.HybridClassicSupportTopInterfaceSpacing = dto.HybridClassicSupportTopInterfaceSpacing ?? limits.HybridClassicSupportTopInterfaceSpacing.DefaultValue;
		entity.HybridClassicSupportTopInterfaceSpacingOver = dto.HybridClassicSupportTopInterfaceSpacingOver;
		entity.HybridClassicSupportBottomInterfaceSpacing = dto.HybridClassicSupportBottomInterfaceSpacing ?? limits.HybridClassicSupportBottomInterfaceSpacing.DefaultValue;
		entity.HybridClassicSupportBottomInterfaceSpacingOver = dto.HybridClassicSupportBottomInterfaceSpacingOver;
		entity.HybridTreeSupportAutoBrim = dto.HybridTreeSupportAutoBrim ?? limits.HybridTreeSupportAutoBrim.DefaultValue;
		entity.HybridTreeSupportAutoBrimOver = dto.HybridTreeSupportAutoBrimOver;
		entity.HybridTreeSupportBrimWidth = dto.HybridTreeSupportBrimWidth ?? limits.HybridTreeSupportBrimWidth.DefaultValue;
		entity.HybridTreeSupportBrimWidthOver = dto.HybridTreeSupportBrimWidthOver;
		entity.HybridClassicSupportAutoBrim = dto.HybridClassicSupportAutoBrim ?? limits.HybridClassicSupportAutoBrim.DefaultValue;
		entity.HybridClassicSupportAutoBrimOver = dto.HybridClassicSupportAutoBrimOver;
		entity.HybridClassicSupportBrimWidth = dto.HybridClassicSupportBrimWidth ?? limits.HybridClassicSupportBrimWidth.DefaultValue;
		entity.HybridClassicSupportBrimWidthOver = dto.HybridClassicSupportBrimWidthOver;

		// Organic tree support settings use the same default-or-pass-through rule; their top
		// interface layer count is range-checked later in ValidateSupportSettings.
		entity.OrganicTreeSupportBodyInfillType = dto.OrganicTreeSupportBodyInfillType ?? limits.OrganicTreeSupportBodyInfillType.DefaultValue;
		entity.OrganicTreeSupportBodyInfillTypeOver = dto.OrganicTreeSupportBodyInfillTypeOver;
		entity.OrganicTreeSupportBodyFillDensity = dto.OrganicTreeSupportBodyFillDensity ?? limits.OrganicTreeSupportBodyFillDensity.DefaultValue;
		entity.OrganicTreeSupportBodyFillDensityOver = dto.OrganicTreeSupportBodyFillDensityOver;
		entity.OrganicTreeSupportBodyFillAngle = dto.OrganicTreeSupportBodyFillAngle ?? limits.OrganicTreeSupportBodyFillAngle.DefaultValue;
		entity.OrganicTreeSupportBodyFillAngleOver = dto.OrganicTreeSupportBodyFillAngleOver;
		entity.OrganicTreeSupportBodyFillAngleStep = dto.OrganicTreeSupportBodyFillAngleStep ?? limits.OrganicTreeSupportBodyFillAngleStep.DefaultValue;
		entity.OrganicTreeSupportBodyFillAngleStepOver = dto.OrganicTreeSupportBodyFillAngleStepOver;
		entity.OrganicTreeSupportMode = dto.OrganicTreeSupportMode ?? limits.OrganicTreeSupportMode.DefaultValue;
		entity.OrganicTreeSupportModeOver = dto.OrganicTreeSupportModeOver;
		entity.OrganicTreeSupportExpansion = dto.OrganicTreeSupportExpansion ?? limits.OrganicTreeSupportExpansion.DefaultValue;
		entity.OrganicTreeSupportExpansionOver = dto.OrganicTreeSupportExpansionOver;
		entity.OrganicTreeSupportAutoBrim = dto.OrganicTreeSupportAutoBrim ?? limits.OrganicTreeSupportAutoBrim.DefaultValue;
		entity.OrganicTreeSupportAutoBrimOver = dto.OrganicTreeSupportAutoBrimOver;
		entity.OrganicTreeSupportBrimWidth = dto.OrganicTreeSupportBrimWidth ?? limits.OrganicTreeSupportBrimWidth.DefaultValue;
		entity.OrganicTreeSupportBrimWidthOver = dto.OrganicTreeSupportBrimWidthOver;
		entity.OrganicTreeSupportInterfaceFillAngle = dto.OrganicTreeSupportInterfaceFillAngle ?? limits.OrganicTreeSupportInterfaceFillAngle.DefaultValue;
		entity.OrganicTreeSupportInterfaceFillAngleOver = dto.OrganicTreeSupportInterfaceFillAngleOver;
		entity.OrganicTreeSupportInterfaceFillAngleStep = dto.OrganicTreeSupportInterfaceFillAngleStep ?? limits.OrganicTreeSupportInterfaceFillAngleStep.DefaultValue;
		entity.OrganicTreeSupportInterfaceFillAngleStepOver = dto.OrganicTreeSupportInterfaceFillAngleStepOver;
		entity.OrganicTreeSupportBranchDiameterAngle = dto.OrganicTreeSupportBranchDiameterAngle ?? limits.OrganicTreeSupportBranchDiameterAngle.DefaultValue;
		entity.OrganicTreeSupportBranchDiameterAngleOver = dto.OrganicTreeSupportBranchDiameterAngleOver;
		entity.OrganicTreeSupportWallCount = dto.OrganicTreeSupportWallCount ?? limits.OrganicTreeSupportWallCount.DefaultValue;
		entity.OrganicTreeSupportWallCountOver = dto.OrganicTreeSupportWallCountOver;
		entity.OrganicTreeSupportXYDistance = dto.OrganicTreeSupportXYDistance ?? limits.OrganicTreeSupportXYDistance.DefaultValue;
		entity.OrganicTreeSupportXYDistanceOver = dto.OrganicTreeSupportXYDistanceOver;
		entity.OrganicTreeSupportTopZDistance = dto.OrganicTreeSupportTopZDistance ?? limits.OrganicTreeSupportTopZDistance.DefaultValue;
		entity.OrganicTreeSupportTopZDistanceOver = dto.OrganicTreeSupportTopZDistanceOver;
		entity.OrganicTreeSupportBottomZDistance = dto.OrganicTreeSupportBottomZDistance ?? limits.OrganicTreeSupportBottomZDistance.DefaultValue;
		entity.OrganicTreeSupportBottomZDistanceOver = dto.OrganicTreeSupportBottomZDistanceOver;
		entity.OrganicTreeInterfaceSupportInfillType = dto.OrganicTreeInterfaceSupportInfillType ?? limits.OrganicTreeInterfaceSupportInfillType.DefaultValue;
		entity.OrganicTreeInterfaceSupportInfillTypeOver = dto.OrganicTreeInterfaceSupportInfillTypeOver;
		entity.OrganicTreeSupportTopInterfaceSpacing = dto.OrganicTreeSupportTopInterfaceSpacing ?? limits.OrganicTreeSupportTopInterfaceSpacing.DefaultValue;
		entity.OrganicTreeSupportTopInterfaceSpacingOver = dto.OrganicTreeSupportTopInterfaceSpacingOver;
		entity.OrganicTreeSupportBottomInterfaceSpacing = dto.OrganicTreeSupportBottomInterfaceSpacing ?? limits.OrganicTreeSupportBottomInterfaceSpacing.DefaultValue;
		entity.OrganicTreeSupportBottomInterfaceSpacingOver = dto.OrganicTreeSupportBottomInterfaceSpacingOver;
		entity.OrganicTreeSupportTopInterfaceLayerCount = dto.OrganicTreeSupportTopInterfaceLayerCount ?? limits.OrganicTreeSupportTopInterfaceLayerCount.DefaultValue;
		entity.OrganicTreeSupportTopInterfaceLayerCountOver = dto.OrganicTreeSupportTopInterfaceLayerCountOver;
		entity.OrganicTreeSupportBottomInterfaceLayerCount = dto.OrganicTreeSupportBottomInterfaceLayerCount ?? limits.OrganicTreeSupportBottomInterfaceLayerCount.DefaultValue;
		entity.OrganicTreeSupportBottomInterfaceLayerCountOver = dto.OrganicTreeSupportBottomInterfaceLayerCountOver;

		// Unlike the plain pairs, classic support mode goes through
		// ProfileLimits.ValidateClassicSupportMode and its return value is what gets stored; the
		// limit default is routed through it too when the payload omits the mode.
		entity.ClassicSupportMode = ProfileLimits.ValidateClassicSupportMode(dto.ClassicSupportMode ?? limits.ClassicSupportMode.DefaultValue);
		// The override is validated only when present; a null override stays null rather than
		// being replaced by a default mode.
		entity.ClassicSupportModeOver = dto.ClassicSupportModeOver is { } classicSupportModeOver ? ProfileLimits.ValidateClassicSupportMode(classicSupportModeOver) : null;
		entity.ClassicSupportBodyInfillType = dto.ClassicSupportBodyInfillType ?? limits.ClassicSupportBodyInfillType.DefaultValue;
		entity.ClassicSupportBodyInfillTypeOver = dto.ClassicSupportBodyInfillTypeOver;
		// SupportBasePatternSpacing and ClassicSupportBasePatternSpacing are separate entity
		// fields, each defaulted from its own limit entry.
		entity.SupportBasePatternSpacing = dto.SupportBasePatternSpacing ?? limits.SupportBasePatternSpacing.DefaultValue;
		entity.SupportBasePatternSpacingOver = dto.SupportBasePatternSpacingOver;
		entity.ClassicSupportBasePatternSpacing = dto.ClassicSupportBasePatternSpacing ?? limits.ClassicSupportBasePatternSpacing.DefaultValue;
		entity.ClassicSupportBasePatternSpacingOver = dto.ClassicSupportBasePatternSpacingOver;
		entity.TreeSupportTopInterfaceSpacing = dto.TreeSupportTopInterfaceSpacing ?? limits.TreeSupportTopInterfaceSpacing.DefaultValue;
		entity.TreeSupportTopInterfaceSpacingOver = dto.TreeSupportTopInterfaceSpacingOver;
		entity.TreeSupportBottomInterfaceSpacing = dto.TreeSupportBottomInterfaceSpacing ?? limits.TreeSupportBottomInterfaceSpacing.DefaultValue;
		entity.TreeSupportBottomInterfaceSpacingOver = dto.TreeSupportBottomInterfaceSpacingOver;
		entity.ClassicInterfaceSupportInfillType = dto.ClassicInterfaceSupportInfillType ?? limits.ClassicInterfaceSupportInfillType.DefaultValue;
		entity.ClassicInterfaceSupportInfillTypeOver = dto.ClassicInterfaceSupportInfillTypeOver;
		entity.ClassicSupportTopInterfaceSpacing = dto.ClassicSupportTopInterfaceSpacing ?? limits.ClassicSupportTopInterfaceSpacing.DefaultValue;
		entity.ClassicSupportTopInterfaceSpacingOver = dto.ClassicSupportTopInterfaceSpacingOver;
		entity.ClassicSupportBottomInterfaceSpacing = dto.ClassicSupportBottomInterfaceSpacing ?? limits.ClassicSupportBottomInterfaceSpacing.DefaultValue;
		entity.ClassicSupportBottomInterfaceSpacingOver = dto.ClassicSupportBottomInterfaceSpacingOver;
		entity.ClassicSupportInterfaceFillAngle = dto.ClassicSupportInterfaceFillAngle ?? limits.ClassicSupportInterfaceFillAngle.DefaultValue;
		entity.ClassicSupportInterfaceFillAngleOver = dto.ClassicSupportInterfaceFillAngleOver;
		entity.ClassicSupportInterfaceFillAngleStep = dto.ClassicSupportInterfaceFillAngleStep ?? limits.ClassicSupportInterfaceFillAngleStep.DefaultValue;
		entity.ClassicSupportInterfaceFillAngleStepOver = dto.ClassicSupportInterfaceFillAngleStepOver;
		entity.SupportThresholdAngleDegree = dto.SupportThresholdAngleDegree ?? limits.SupportThresholdAngleDegree.DefaultValue;
		entity.SupportThresholdAngleDegreeOver = dto.SupportThresholdAngleDegreeOver;
		entity.ClassicSupportTopZDistance = dto.ClassicSupportTopZDistance ?? limits.ClassicSupportTopZDistance.DefaultValue;
		entity.ClassicSupportTopZDistanceOver = dto.ClassicSupportTopZDistanceOver;
		entity.ClassicSupportBottomZDistance = dto.ClassicSupportBottomZDistance ?? limits.ClassicSupportBottomZDistance.DefaultValue;
		entity.ClassicSupportBottomZDistanceOver = dto.ClassicSupportBottomZDistanceOver;
		entity.ClassicSupportUseIndependentLayerHeight = dto.ClassicSupportUseIndependentLayerHeight ?? limits.ClassicSupportUseIndependentLayerHeight.DefaultValue;
		entity.ClassicSupportUseIndependentLayerHeightOver = dto.ClassicSupportUseIndependentLayerHeightOver;
		// Min and max classic layer heights are defaulted independently here; how they relate to
		// each other and to the independent-height flag is checked later by
		// ValidateClassicSupportLayerHeights.
		entity.ClassicSupportMinLayerHeight = dto.ClassicSupportMinLayerHeight ?? limits.ClassicSupportMinLayerHeight.DefaultValue;
		entity.ClassicSupportMinLayerHeightOver = dto.ClassicSupportMinLayerHeightOver;
		entity.ClassicSupportMaxLayerHeight = dto.ClassicSupportMaxLayerHeight ?? limits.ClassicSupportMaxLayerHeight.DefaultValue;
		entity.ClassicSupportMaxLayerHeightOver = dto.ClassicSupportMaxLayerHeightOver;
		entity.ClassicSupportRemoveSmallOverhang = dto.ClassicSupportRemoveSmallOverhang ?? limits.ClassicSupportRemoveSmallOverhang.DefaultValue;
		entity.ClassicSupportRemoveSmallOverhangOver = dto.ClassicSupportRemoveSmallOverhangOver;
		// Wall count is clamped into 0..2 rather than rejected, so a payload value of 5 is stored
		// as 2 and -1 as 0. The clamp also wraps the limit default, so the stored value stays
		// within 0..2 whatever that default is.
		entity.ClassicSupportWallCount = Math.Clamp(dto.ClassicSupportWallCount ?? limits.ClassicSupportWallCount.DefaultValue, 0, 2);
		// A present override is clamped the same way, so 3 becomes 2; a missing override stays
		// null.
		entity.ClassicSupportWallCountOver = dto.ClassicSupportWallCountOver is { } classicSupportWallCountOver
			? Math.Clamp(classicSupportWallCountOver, 0, 2)
			: null;
	}

	/// <summary>
	/// Revalidates support property bundles after copied and defaulted API values are assigned to entities.
	/// </summary>
	private static void ValidateSupportSettings(ProfileBaseEntity profile)
	{
		// Owned support settings are checked on the fully populated entity, so this check sees
		// both the copied values and the defaults just applied.
		ProfileLimits.ValidateOwnedSupportSettings(profile);

		var limits = new ProfileLimits();
		// The support top interface layer count pair is read through each concrete entity type.
		// Any other type throws ArgumentOutOfRangeException, which the three Map overloads never
		// pass, since they are the only callers of MapToEntity.
		var (topInterfaceLayerCount, topInterfaceLayerCountOver) = profile switch
		{
			SpeedyProfileEntity speedyProfile => (speedyProfile.SupportTopInterfaceLayerCount, speedyProfile.SupportTopInterfaceLayerCountOver),
			ReinForcedProfileEntity reinForcedProfile => (reinForcedProfile.SupportTopInterfaceLayerCount, reinForcedProfile.SupportTopInterfaceLayerCountOver),
			FortifiedProfileEntity fortifiedProfile => (fortifiedProfile.SupportTopInterfaceLayerCount, fortifiedProfile.SupportTopInterfaceLayerCountOver),
			_ => throw new ArgumentOutOfRangeException(nameof(profile))
		};

		// Both the base count and a present override must fall inside the limit's inclusive
		// Min..Max range. The literal name gives the exception the entity property's spelling.
		ValidateTopInterfaceLayerCount(
			topInterfaceLayerCount,
			topInterfaceLayerCountOver,
			limits.SupportTopInterfaceLayerCount,
			"SupportTopInterfaceLayerCount");
		// Organic tree counts are checked against their own limit entry. The name comes from
		// nameof, so a failing override is reported as
		// OrganicTreeSupportTopInterfaceLayerCountOver.
		ValidateTopInterfaceLayerCount(
			profile.OrganicTreeSupportTopInterfaceLayerCount,
			profile.OrganicTreeSupportTopInterfaceLayerCountOver,
			limits.OrganicTreeSupportTopInterfaceLayerCount,
			nameof(profile.OrganicTreeSupportTopInterfaceLayerCount));

		// Classic layer heights go in as base values followed by override values, so the validator
		// can judge the effective settings. The label passed here is the literal 'profile'.
		ProfileLimits.ValidateClassicSupportLayerHeights(
			profile.ClassicSupportUseIndependentLayerHeight,
			profile.ClassicSupportMinLayerHeight,
			profile.ClassicSupportMaxLayerHeight,
			profile.ClassicSupportUseIndependentLayerHeightOver,
			profile.ClassicSupportMinLayerHeightOver,
			profile.ClassicSupportMaxLayerHeightOver,
			nameof(profile));

		// A second type switch, with no default arm, adds checks that need fields read through the
		// concrete types; an unknown type has already thrown in the switch expression above.
		switch (profile)
		{
			case SpeedyProfileEntity speedyProfile:
				// Tree support layer heights are passed raw, with base and override as separate
				// arguments and the entity type name as label.
				ProfileLimits.ValidateTreeSupportLayerHeights(
					speedyProfile.TreeSupportUseIndependentLayerHeight,
					speedyProfile.TreeSupportMinLayerHeight,
					speedyProfile.TreeSupportMaxLayerHeight,
					speedyProfile.TreeSupportUseIndependentLayerHeightOver,
					speedyProfile.TreeSupportMinLayerHeightOver,
					speedyProfile.TreeSupportMaxLayerHeightOver,
					nameof(SpeedyProfileEntity));
				// The flow check receives effective values, where each override wins when set and
				// the base value is used otherwise. For example, GenerateSupportOver false with
				// GenerateSupport true passes false. SupportEWMM and SupportInterfaceEWMM are
				// passed without any override.
				ProfileLimits.ValidateClassicSupportFlows(
					speedyProfile.GenerateSupportOver ?? speedyProfile.GenerateSupport,
					speedyProfile.CurrentSupportTypeOver ?? speedyProfile.CurrentSupportType,
					speedyProfile.MacroLayerHeightOver ?? speedyProfile.MacroLayerHeight,
					speedyProfile.SupportEWMM,
					speedyProfile.SupportInterfaceEWMM,
					speedyProfile.GenerateSupportTopInterfaceOver ?? speedyProfile.GenerateSupportTopInterface,
					speedyProfile.SupportTopInterfaceLayerCountOver ?? speedyProfile.SupportTopInterfaceLayerCount,
					speedyProfile.GenerateSupportBottomInterfaceOver ?? speedyProfile.GenerateSupportBottomInterface,
					speedyProfile.SupportBottomInterfaceLayerCountOver ?? speedyProfile.SupportBottomInterfaceLayerCount);
				break;

			case ReinForcedProfileEntity reinForcedProfile:
				// ReinForced repeats the Speedy checks field for field, and only the cast and the
				// label differ; keep the three cases in step when one of these checks changes.
				ProfileLimits.ValidateTreeSupportLayerHeights(
					reinForcedProfile.TreeSupportUseIndependentLayerHeight,
					reinForcedProfile.TreeSupportMinLayerHeight,
					reinForcedProfile.TreeSupportMaxLayerHeight,
					reinForcedProfile.TreeSupportUseIndependentLayerHeightOver,
					reinForcedProfile.TreeSupportMinLayerHeightOver,
					reinForcedProfile.TreeSupportMaxLayerHeightOver,
					nameof(ReinForcedProfileEntity));
				// Same override-then-base resolution as in the Speedy case.
				ProfileLimits.ValidateClassicSupportFlows(
					reinForcedProfile.GenerateSupportOver ?? reinForcedProfile.GenerateSupport,
					reinForcedProfile.CurrentSupportTypeOver ?? reinForcedProfile.CurrentSupportType,
					reinForcedProfile.MacroLayerHeightOver ?? reinForcedProfile.MacroLayerHeight,
					reinForcedProfile.SupportEWMM,
					reinForcedProfile.SupportInterfaceEWMM,
					reinForcedProfile.GenerateSupportTopInterfaceOver ?? reinForcedProfile.GenerateSupportTopInterface,
					reinForcedProfile.SupportTopInterfaceLayerCountOver ?? reinForcedProfile.SupportTopInterfaceLayerCount,
					reinForcedProfile.GenerateSupportBottomInterfaceOver ?? reinForcedProfile.GenerateSupportBottomInterface,
					reinForcedProfile.SupportBottomInterfaceLayerCountOver ?? reinForcedProfile.SupportBottomInterfaceLayerCount);
				break;

			case FortifiedProfileEntity fortifiedProfile:
				// Fortified receives the same two checks; on this mapping path this is where its
				// tree layer heights and support flows are validated, since its Map overload adds
				// nothing after MapToEntity.
				ProfileLimits.ValidateTreeSupportLayerHeights(
					fortifiedProfile.TreeSupportUseIndependentLayerHeight,
					fortifiedProfile.TreeSupportMinLayerHeight,
					fortifiedProfile.TreeSupportMaxLayerHeight,
					fortifiedProfile.TreeSupportUseIndependentLayerHeightOver,
					fortifiedProfile.TreeSupportMinLayerHeightOver,
					fortifiedProfile.TreeSupportMaxLayerHeightOver,
					nameof(FortifiedProfileEntity));
				ProfileLimits.ValidateClassicSupportFlows(
					fortifiedProfile.GenerateSupportOver ?? fortifiedProfile.GenerateSupport,
					fortifiedProfile.CurrentSupportTypeOver ?? fortifiedProfile.CurrentSupportType,
					fortifiedProfile.MacroLayerHeightOver ?? fortifiedProfile.MacroLayerHeight,
					fortifiedProfile.SupportEWMM,
					fortifiedProfile.SupportInterfaceEWMM,
					fortifiedProfile.GenerateSupportTopInterfaceOver ?? fortifiedProfile.GenerateSupportTopInterface,
					fortifiedProfile.SupportTopInterfaceLayerCountOver ?? fortifiedProfile.SupportTopInterfaceLayerCount,
					fortifiedProfile.GenerateSupportBottomInterfaceOver ?? fortifiedProfile.GenerateSupportBottomInterface,
					fortifiedProfile.SupportBottomInterfaceLayerCountOver ?? fortifiedProfile.SupportBottomInterfaceLayerCount);
				break;
		}
	}

	/// <summary>
	/// Checks one layer count and its optional override against an inclusive range. With a limit of
	/// Min 1 and Max 5, a value of 0 or 6 throws under the plain name. A value of 3 with override 7
	/// passes the first test and throws under the name plus 'Over'.
	/// </summary>
	private static void ValidateTopInterfaceLayerCount(
		int value,
		int? overrideValue,
		ValueInfoLimit<int> limit,
		string name)
	{
		if (value < limit.Min || value > limit.Max)
		{
			throw new ArgumentOutOfRangeException(name, value, $"Top interface layer count must be between {limit.Min} and {limit.Max}.");
		}

		// A null override skips this test, so only the base count has to be present and in range.
		if (overrideValue.HasValue && (overrideValue.Value < limit.Min || overrideValue.Value > limit.Max))
		{
			throw new ArgumentOutOfRangeException(name + "Over", overrideValue.Value, $"Top interface layer count must be between {limit.Min} and {limit.Max}.");
		}
	}

	/// <summary>
	/// Applies Speedy replace-fiber plastic solid defaults when the caller omits them.
	/// </summary>
	private static void ApplyReplaceFiberPlasticSolidDefaults(SpeedyProfileEntity profile)
	{
		// Only the three numeric fields below get limit defaults; the pattern, angle, angle step
		// and ratio fields receive none here.
		var limits = new ProfileLimits();

		// Zero counts as omitted, so a payload that really means zero for the extrusion multiplier
		// is also replaced by the default.
		if (profile.ReplaceFiberPlasticSolidExtrusionMultP == 0)
		{
			profile.ReplaceFiberPlasticSolidExtrusionMultP = limits.ReplaceFiberPlasticSolidExtrusionMultP.DefaultValue;
		}

		// Same zero-as-omitted rule for the extrusion width.
		if (profile.ReplaceFiberPlasticSolidEWMM == 0)
		{
			profile.ReplaceFiberPlasticSolidEWMM = limits.ReplaceFiberPlasticSolidEWMM.DefaultValue;
		}

		// Same rule for speed; a negative value is not zero and is kept as sent.
		if (profile.ReplaceFiberPlasticSolidSpeed == 0)
		{
			profile.ReplaceFiberPlasticSolidSpeed = limits.ReplaceFiberPlasticSolidSpeed.DefaultValue;
		}

		// Initialize *Over values from raw values if not provided.
		profile.ReplaceFiberPlasticSolidInfillPatternOver ??= profile.ReplaceFiberPlasticSolidInfillPattern;
		// Runs after the zero checks, so a seeded override copies the defaulted value: with
		// ExtrusionMultP sent as 0 and no override, both end up as the limit default. An override
		// the payload did send, even zero, is left as is.
		profile.ReplaceFiberPlasticSolidExtrusionMultPOver ??= profile.ReplaceFiberPlasticSolidExtrusionMultP;
		profile.ReplaceFiberPlasticSolidEWMMOver ??= profile.ReplaceFiberPlasticSolidEWMM;
		profile.ReplaceFiberPlasticSolidSpeedOver ??= profile.ReplaceFiberPlasticSolidSpeed;
		// Angle, angle step and ratio have no defaulting step above, so their seeded overrides
		// copy whatever the payload held.
		profile.ReplaceFiberPlasticSolidInfillAngleOver ??= profile.ReplaceFiberPlasticSolidInfillAngle;
		profile.ReplaceFiberPlasticSolidInfillAngleStepOver ??= profile.ReplaceFiberPlasticSolidInfillAngleStep;
		profile.ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatioOver ??= profile.ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatio;
	}

	/// <summary>
	/// Validates copied Speedy height-slowdown fields.
	/// </summary>
	private static void ValidateHeightSlowdown(SpeedyProfileEntity profile)
	{
		// Base and override slowdown values go in as separate arguments, with the DTO type name
		// rather than the entity name as the label.
		ProfileLimits.ValidateHeightSlowdown(
			profile.EnableHeightSlowdown,
			profile.SlowdownStartHeight,
			profile.SlowdownStartSpeed,
			profile.SlowdownEndHeight,
			profile.SlowdownEndSpeed,
			profile.EnableHeightSlowdownOver,
			profile.SlowdownStartHeightOver,
			profile.SlowdownStartSpeedOver,
			profile.SlowdownEndHeightOver,
			profile.SlowdownEndSpeedOver,
			"SpeedyProfileDTO");
	}

	/// <summary>
	/// Validates copied ReinForced height-slowdown fields.
	/// </summary>
	private static void ValidateHeightSlowdown(ReinForcedProfileEntity profile)
	{
		// Mirrors the Speedy overload with the ReinForced label; Fortified has no counterpart.
		ProfileLimits.ValidateHeightSlowdown(
			profile.EnableHeightSlowdown,
			profile.SlowdownStartHeight,
			profile.SlowdownStartSpeed,
			profile.SlowdownEndHeight,
			profile.SlowdownEndSpeed,
			profile.EnableHeightSlowdownOver,
			profile.SlowdownStartHeightOver,
			profile.SlowdownStartSpeedOver,
			profile.SlowdownEndHeightOver,
			profile.SlowdownEndSpeedOver,
			"ReinForcedProfileDTO");
	}

	/// <summary>
	/// Ensures a typed profile payload is not mapped to an incompatible collection.
	/// </summary>
	private static void ValidatePrintMode(string? printMode, string expectedPrintMode)
	{
		// Null, empty or whitespace-only modes pass, so a payload may leave PrintMode out and
		// MapToEntity still stamps the expected value.
		if (string.IsNullOrWhiteSpace(printMode))
		{
			return;
		}

		// The comparison is ordinal and case-sensitive, so 'speedy', or 'Speedy' with a trailing
		// space, is rejected where 'Speedy' is expected.
		if (!string.Equals(printMode, expectedPrintMode, StringComparison.Ordinal))
		{
			// The message names the expected mode, and the exception carries the rejected value.
			throw new ArgumentOutOfRangeException(
				nameof(printMode),
				printMode,
				$"Typed profile array expects PrintMode '{expectedPrintMode}'.");
		}
	}

	/// <summary>
	/// Copies readable source properties onto writable target properties with matching names and compatible types.
	/// </summary>
	private static void CopyMatchingProperties(object source, object target)
	{
		// Source properties are indexed by name ignoring case, so a DTO property 'printMode' would
		// match an entity 'PrintMode'. Two public readable source properties whose names differ
		// only in case make ToDictionary throw ArgumentException.
		var sourceProperties = source.GetType()
			.GetProperties(BindingFlags.Instance | BindingFlags.Public)
			.Where(property => property.CanRead)
			.ToDictionary(property => property.Name, StringComparer.OrdinalIgnoreCase);

		// Only public instance properties of the runtime types take part; non-public properties on
		// either side are never read or written.
		foreach (var targetProperty in target.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
		{
			// Read-only target properties and names absent from the source are skipped, leaving
			// the value set by the entity's constructor in place.
			if (!targetProperty.CanWrite || !sourceProperties.TryGetValue(targetProperty.Name, out var sourceProperty))
			{
				continue;
			}

			// The source type must be assignable to the target type with no conversion. An int
			// source matches an int target, but an int? source against an int target is skipped
			// and that field stays untouched by this copy.
			if (!targetProperty.PropertyType.IsAssignableFrom(sourceProperty.PropertyType))
			{
				continue;
			}

			// Null values are copied as well, so a null source value overwrites the target's
			// initial value whenever the types are compatible.
			var value = sourceProperty.GetValue(source);
			// CloneValueIfNeeded gives a LayersAndFanSpeedsModel array a new array of new
			// elements, copying LayerIndex and both fan percentages, so later edits to the
			// entity's layers do not reach the DTO. A null array falls to the default arm and
			// stays null. Every other value, including other arrays and objects, is assigned as
			// the same reference.
			targetProperty.SetValue(target, CloneValueIfNeeded(value));
		}
	}

	/// <summary>
	/// Returns independent copies of layer fan-speed arrays; other values are returned as is.
	/// </summary>
	private static object? CloneValueIfNeeded(object? value) => value switch
	{
		LayersAndFanSpeedsModel[] layersAndFanSpeeds => layersAndFanSpeeds
			.Select(layer => new LayersAndFanSpeedsModel
			{
				LayerIndex = layer.LayerIndex,
				AuxiliaryFanPowerPercentage = layer.AuxiliaryFanPowerPercentage,
				ExhaustFanPowerPercentage = layer.ExhaustFanPowerPercentage
			})
			.ToArray(),
		_ => value
	};
}
