/*
 * Holds one printing profile as a flat set of settings, with no logic of its own, grouped into
 * general, classic, hybrid and organic support sections. Most settings come as a pair: a
 * non-nullable base property with its default value, and a nullable property of the same name
 * ending in Over that starts as null. The class is abstract, so only derived types are created,
 * and each of them inherits all of these properties and their initial values. The using directive
 * is needed for the Edition enum type.
 */
using Aura2.Aura.Models.Enums;

namespace Aura.Models.Entities.TypedProfiles
{
    /// <summary>
    /// Being abstract, it cannot be created directly, so every default below takes effect when a
    /// derived type is constructed, through the property initializers.
    /// </summary>
    public abstract class ProfileBaseEntity
    {
        /// <summary>
        /// The default wipe speed is 80, held as a double so fractional values such as 62.5 are
        /// kept, and nothing in this class limits it to the range 0 to 100.
        /// </summary>
        public double WipeSpeedPercent { get; set; } = 80;
        public bool UseCurrentPrintSpeedForWipe { get; set; } = true;

        /// <summary>
        /// Each Over property starts as null, which differs from every real value, so a stored 0 or
        /// false can be told apart from a value that was never given. The base and the Over value
        /// can both be set at once, and this class does not choose between them.
        /// </summary>
        public double? WipeSpeedPercentOver { get; set; }
        public bool? UseCurrentPrintSpeedForWipeOver { get; set; }

        /// <summary>
        /// Non-nullable strings start as string.Empty rather than null, so reading them needs no
        /// null check unless a caller assigns null.
        /// </summary>
        public string Name { get; set; } = string.Empty;
        public string PrintMode { get; set; } = string.Empty;
        /// <summary>
        /// Profiles start enabled. This flag and PrintMode, like the key, id, edition and version
        /// fields below, have no Over partner.
        /// </summary>
        public bool ProfileEnable { get; set; } = true;

        /// <summary>
        /// Key and ProfileGroupKey are nullable ints that start as null and are separate from the
        /// Guid identifiers below. This class keeps no link between a key and its Guid.
        /// </summary>
        public int? Key { get; set; }
        public int? ProfileGroupKey { get; set; }

        /// <summary>
        /// Id is a non-nullable Guid, so it always holds some value, while the group, company, user
        /// and project ids are nullable and start as null.
        /// </summary>
        public Guid Id { get; set; }
        public Guid? ProfileGroupId { get; set; }
        public Guid? CompanyId { get; set; }
        public Guid? UserId { get; set; }
        public Guid? ProjectId { get; set; }

        /// <summary>
        /// Edition uses the imported enum and starts at that enum's default value. Neither it nor
        /// the approval flag after it has an Over partner.
        /// </summary>
        public Edition Edition { get; set; }
        public bool IsBelmetoApproved { get; set; } = false;

        /// <summary>
        /// Version is a plain int that starts at 0, and no code in this class changes it after
        /// construction.
        /// </summary>
        public int Version { get; set; }

        /// <summary>
        /// NameOver pairs with Name even though it is declared far from it, so a base and its Over
        /// partner are matched by name and not by position. IsUniversal starts false and
        /// IsUniversalOver starts null.
        /// </summary>
        public string? NameOver { get; set; }
        public bool IsUniversal { get; set; }
        public bool? IsUniversalOver { get; set; }

        /// <summary>
        /// Starts as an empty array rather than null, so callers can enumerate it without a null
        /// check, although the setter does not stop a caller from assigning null.
        /// </summary>
        public LayersAndFanSpeedsModel[] LayersAndFanSpeedsArray { get; set; } = [];

        public string StartGCode { get; set; } = string.Empty;
        public string EndGCode { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;

        /// <summary>
        /// For these strings, null differs from empty: an Over set to string.Empty holds an
        /// explicit empty text, while null holds no value at all.
        /// </summary>
        public string? StartGCodeOver { get; set; }
        public string? EndGCodeOver { get; set; }
        public string? DescriptionOver { get; set; }

        /// <summary>
        /// MacroLayerHeight starts at 0, and so do the four RatioToMacro ints that follow. This
        /// class stores them independently and computes no layer height from them.
        /// </summary>
        public double MacroLayerHeight { get; set; }
        public double? MacroLayerHeightOver { get; set; }

        public int Inset0RatioToMacro { get; set; }
        public int? Inset0RatioToMacroOver { get; set; }

        public int InsetXPRatioToMacro { get; set; }
        public int? InsetXPRatioToMacroOver { get; set; }

        public int InfillRatioToMacro { get; set; }
        public int? InfillRatioToMacroOver { get; set; }

        public int SupportThickRatioToMacro { get; set; }
        public int? SupportThickRatioToMacroOver { get; set; }

        // Classic
        public int ClassicSupportMode { get; set; } = 3;
        /// <summary>
        /// ClassicSupportMode and its hybrid and organic counterparts are plain ints that default
        /// to 3, so any int value can be stored, with no enum check here.
        /// </summary>
        public int? ClassicSupportModeOver { get; set; }

        public int ClassicSupportBodyInfillType { get; set; }
        public int? ClassicSupportBodyInfillTypeOver { get; set; }

        /// <summary>
        /// This property and SupportBasePatternSpacing have no Classic prefix.
        /// ClassicSupportBasePatternSpacing below is a separate property with the same 2.5 default,
        /// so changing one leaves the other unchanged.
        /// </summary>
        public double SupportObjectFirstLayerGap { get; set; } = 0.2;
        public double? SupportObjectFirstLayerGapOver { get; set; }

        public double SupportBasePatternSpacing { get; set; } = 2.5;
        public double? SupportBasePatternSpacingOver { get; set; }

        public double ClassicSupportBasePatternSpacing { get; set; } = 2.5;
        public double? ClassicSupportBasePatternSpacingOver { get; set; }

        /// <summary>
        /// These TreeSupport interface spacings sit in the Classic group but are separate from the
        /// HybridTree and OrganicTree spacings further down, and each has its own 0.5 default.
        /// </summary>
        public double TreeSupportTopInterfaceSpacing { get; set; } = 0.5;
        public double? TreeSupportTopInterfaceSpacingOver { get; set; }

        public double TreeSupportBottomInterfaceSpacing { get; set; } = 0.5;
        public double? TreeSupportBottomInterfaceSpacingOver { get; set; }

        public int ClassicInterfaceSupportInfillType { get; set; }
        public int? ClassicInterfaceSupportInfillTypeOver { get; set; }

        public double ClassicSupportTopInterfaceSpacing { get; set; } = 0.5;
        public double? ClassicSupportTopInterfaceSpacingOver { get; set; }

        public double ClassicSupportBottomInterfaceSpacing { get; set; } = 0.5;
        public double? ClassicSupportBottomInterfaceSpacingOver { get; set; }

        public double ClassicSupportInterfaceFillAngle { get; set; } = 45;
        public double? ClassicSupportInterfaceFillAngleOver { get; set; }

        public double ClassicSupportInterfaceFillAngleStep { get; set; } = 90;
        public double? ClassicSupportInterfaceFillAngleStepOver { get; set; }

        /// <summary>
        /// This threshold angle is an int, unlike the double fill angles above it, so only whole
        /// values such as 30 can be held.
        /// </summary>
        public int SupportThresholdAngleDegree { get; set; } = 30;
        public int? SupportThresholdAngleDegreeOver { get; set; }

        public double ClassicSupportTopZDistance { get; set; } = 0.2;
        public double? ClassicSupportTopZDistanceOver { get; set; }

        public double ClassicSupportBottomZDistance { get; set; } = 0.2;
        public double? ClassicSupportBottomZDistanceOver { get; set; }

        public bool ClassicSupportUseIndependentLayerHeight { get; set; } = true;
        public bool? ClassicSupportUseIndependentLayerHeightOver { get; set; }

        /// <summary>
        /// The minimum of 0.08 and the maximum of 0.28 are independent properties. Nothing in this
        /// class keeps the minimum at or below the maximum, although the defaults do.
        /// </summary>
        public double ClassicSupportMinLayerHeight { get; set; } = 0.08;
        public double? ClassicSupportMinLayerHeightOver { get; set; }

        public double ClassicSupportMaxLayerHeight { get; set; } = 0.28;
        public double? ClassicSupportMaxLayerHeightOver { get; set; }

        public bool ClassicSupportRemoveSmallOverhang { get; set; } = true;
        public bool? ClassicSupportRemoveSmallOverhangOver { get; set; }

        /// <summary>
        /// Every wall count here, in all three groups, has no initializer and starts at 0. Because
        /// they are ints, negative values are not rejected by this class.
        /// </summary>
        public int ClassicSupportWallCount { get; set; }
        public int? ClassicSupportWallCountOver { get; set; }

        // Hybrid
        public int HybridSupportMode { get; set; } = 3;
        public int? HybridSupportModeOver { get; set; }

        /// <summary>
        /// OnBuildPlateOnly and CriticalRegionsOnly start false, while RemoveSmallOverhangs starts
        /// true. The hybrid name is plural where the classic one above is singular, so code that
        /// copies settings between groups has to map these names one by one.
        /// </summary>
        public bool HybridSupportOnBuildPlateOnly { get; set; }
        public bool? HybridSupportOnBuildPlateOnlyOver { get; set; }

        public int HybridSupportThresholdAngleDegree { get; set; } = 30;
        public int? HybridSupportThresholdAngleDegreeOver { get; set; }

        public bool HybridSupportCriticalRegionsOnly { get; set; }
        public bool? HybridSupportCriticalRegionsOnlyOver { get; set; }

        public bool HybridSupportRemoveSmallOverhangs { get; set; } = true;
        public bool? HybridSupportRemoveSmallOverhangsOver { get; set; }

        public double HybridSupportExpansion { get; set; }
        public double? HybridSupportExpansionOver { get; set; }

        /// <summary>
        /// The default XY distance of 0.4 is twice the 0.2 top and bottom Z distances that follow,
        /// and the organic group repeats these same 0.4 and 0.2 defaults.
        /// </summary>
        public double HybridSupportXYDistance { get; set; } = 0.4;
        public double? HybridSupportXYDistanceOver { get; set; }

        public double HybridSupportTopZDistance { get; set; } = 0.2;
        public double? HybridSupportTopZDistanceOver { get; set; }

        public double HybridSupportBottomZDistance { get; set; } = 0.2;
        public double? HybridSupportBottomZDistanceOver { get; set; }

        public bool HybridSupportUseIndependentLayerHeight { get; set; } = true;
        public bool? HybridSupportUseIndependentLayerHeightOver { get; set; }

        public double HybridSupportMinLayerHeight { get; set; } = 0.08;
        public double? HybridSupportMinLayerHeightOver { get; set; }

        public double HybridSupportMaxLayerHeight { get; set; } = 0.28;
        public double? HybridSupportMaxLayerHeightOver { get; set; }

        public bool HybridSupportGenerateTopInterface { get; set; } = true;
        public bool? HybridSupportGenerateTopInterfaceOver { get; set; }

        /// <summary>
        /// Each layer count defaults to 2 and sits beside a Generate flag that defaults to true.
        /// The count and the flag are not tied, so a count of 2 stays stored even when its flag is
        /// false.
        /// </summary>
        public int HybridSupportTopInterfaceLayerCount { get; set; } = 2;
        public int? HybridSupportTopInterfaceLayerCountOver { get; set; }

        public bool HybridSupportGenerateBottomInterface { get; set; } = true;
        public bool? HybridSupportGenerateBottomInterfaceOver { get; set; }

        public int HybridSupportBottomInterfaceLayerCount { get; set; } = 2;
        public int? HybridSupportBottomInterfaceLayerCountOver { get; set; }

        /// <summary>
        /// The tree branch defaults are distance 5, diameter 2, angle 45 and diameter angle 5. All
        /// are doubles with nullable Over partners.
        /// </summary>
        public double HybridTreeSupportBranchDistance { get; set; } = 5;
        public double? HybridTreeSupportBranchDistanceOver { get; set; }

        public double HybridTreeSupportBranchDiameter { get; set; } = 2;
        public double? HybridTreeSupportBranchDiameterOver { get; set; }

        public double HybridTreeSupportBranchAngle { get; set; } = 45;
        public double? HybridTreeSupportBranchAngleOver { get; set; }

        public double HybridTreeSupportBranchDiameterAngle { get; set; } = 5;
        public double? HybridTreeSupportBranchDiameterAngleOver { get; set; }

        public int HybridTreeSupportBodyInfillType { get; set; }
        public int? HybridTreeSupportBodyInfillTypeOver { get; set; }

        /// <summary>
        /// For these three body fill settings the Over property is declared before its base, and
        /// the pair is still matched by name. Density is an int that defaults to 15, while the
        /// angle and step are doubles that default to 45 and 90.
        /// </summary>
        public int? HybridTreeSupportBodyFillDensityOver { get; set; }
        public int HybridTreeSupportBodyFillDensity { get; set; } = 15;

        public double? HybridTreeSupportBodyFillAngleOver { get; set; }
        public double HybridTreeSupportBodyFillAngle { get; set; } = 45;

        public double? HybridTreeSupportBodyFillAngleStepOver { get; set; }
        public double HybridTreeSupportBodyFillAngleStep { get; set; } = 90;

        public int HybridTreeSupportWallCount { get; set; }
        public int? HybridTreeSupportWallCountOver { get; set; }

        public int HybridClassicSupportBodyInfillType { get; set; }
        public int? HybridClassicSupportBodyInfillTypeOver { get; set; }

        /// <summary>
        /// This property repeats the 2.5 default of the two classic base spacings but is a third
        /// independent value. HybridClassicSupportBaseFillAngle, unlike the interface angles, has
        /// no initializer and starts at 0.
        /// </summary>
        public double HybridClassicSupportBasePatternSpacing { get; set; } = 2.5;
        public double? HybridClassicSupportBasePatternSpacingOver { get; set; }

        public double HybridClassicSupportBaseFillAngle { get; set; }
        public double? HybridClassicSupportBaseFillAngleOver { get; set; }

        public int HybridClassicSupportWallCount { get; set; }
        public int? HybridClassicSupportWallCountOver { get; set; }

        public int HybridTreeInterfaceSupportInfillType { get; set; }
        public int? HybridTreeInterfaceSupportInfillTypeOver { get; set; }

        public double HybridTreeSupportInterfaceFillAngle { get; set; } = 45;
        public double? HybridTreeSupportInterfaceFillAngleOver { get; set; }

        public double HybridTreeSupportInterfaceFillAngleStep { get; set; } = 90;
        public double? HybridTreeSupportInterfaceFillAngleStepOver { get; set; }

        public double HybridTreeSupportTopInterfaceSpacing { get; set; } = 0.5;
        public double? HybridTreeSupportTopInterfaceSpacingOver { get; set; }

        public double HybridTreeSupportBottomInterfaceSpacing { get; set; } = 0.5;
        public double? HybridTreeSupportBottomInterfaceSpacingOver { get; set; }

        public int HybridClassicInterfaceSupportInfillType { get; set; }
        public int? HybridClassicInterfaceSupportInfillTypeOver { get; set; }

        public double HybridClassicSupportTopInterfaceSpacing { get; set; } = 0.5;
        public double? HybridClassicSupportTopInterfaceSpacingOver { get; set; }

        public double HybridClassicSupportBottomInterfaceSpacing { get; set; } = 0.5;
        public double? HybridClassicSupportBottomInterfaceSpacingOver { get; set; }

        /// <summary>
        /// The auto brim defaults differ by branch: the tree brim is on with width 3, and the
        /// classic brim is off with width 2. Each width keeps its value whether or not its auto
        /// brim is on.
        /// </summary>
        public bool HybridTreeSupportAutoBrim { get; set; } = true;
        public bool? HybridTreeSupportAutoBrimOver { get; set; }

        public double HybridTreeSupportBrimWidth { get; set; } = 3;
        public double? HybridTreeSupportBrimWidthOver { get; set; }

        public bool HybridClassicSupportAutoBrim { get; set; }
        public bool? HybridClassicSupportAutoBrimOver { get; set; }

        public double HybridClassicSupportBrimWidth { get; set; } = 2;
        public double? HybridClassicSupportBrimWidthOver { get; set; }

        // Organic
        public int OrganicTreeSupportBodyInfillType { get; set; }
        public int? OrganicTreeSupportBodyInfillTypeOver { get; set; }
        /// <summary>
        /// As in the hybrid group, the density and angle Over properties come before their base
        /// properties here, and the default density is again 15.
        /// </summary>
        public int? OrganicTreeSupportBodyFillDensityOver { get; set; }

        public int OrganicTreeSupportBodyFillDensity { get; set; } = 15;
        public double? OrganicTreeSupportBodyFillAngleOver { get; set; }

        public double OrganicTreeSupportBodyFillAngle { get; set; } = 45;
        public double? OrganicTreeSupportBodyFillAngleStepOver { get; set; }

        public double OrganicTreeSupportBodyFillAngleStep { get; set; } = 90;

        /// <summary>
        /// The organic mode also defaults to 3, with its Over declared first. As an int, it accepts
        /// any value.
        /// </summary>
        public int? OrganicTreeSupportModeOver { get; set; }
        public int OrganicTreeSupportMode { get; set; } = 3;

        /// <summary>
        /// The organic expansion has no initializer and starts at 0, the same as
        /// HybridSupportExpansion.
        /// </summary>
        public double OrganicTreeSupportExpansion { get; set; }
        public double? OrganicTreeSupportExpansionOver { get; set; }

        public bool OrganicTreeSupportAutoBrim { get; set; } = true;
        public bool? OrganicTreeSupportAutoBrimOver { get; set; }

        public double OrganicTreeSupportBrimWidth { get; set; } = 3;
        public double? OrganicTreeSupportBrimWidthOver { get; set; }

        public double OrganicTreeSupportInterfaceFillAngle { get; set; } = 45;
        public double? OrganicTreeSupportInterfaceFillAngleOver { get; set; }

        public double OrganicTreeSupportInterfaceFillAngleStep { get; set; } = 90;
        public double? OrganicTreeSupportInterfaceFillAngleStepOver { get; set; }

        public double OrganicTreeSupportBranchDiameterAngle { get; set; } = 5;
        public double? OrganicTreeSupportBranchDiameterAngleOver { get; set; }

        public int OrganicTreeSupportWallCount { get; set; }
        public int? OrganicTreeSupportWallCountOver { get; set; }

        public double OrganicTreeSupportXYDistance { get; set; } = 0.4;
        public double? OrganicTreeSupportXYDistanceOver { get; set; }

        public double OrganicTreeSupportTopZDistance { get; set; } = 0.2;
        public double? OrganicTreeSupportTopZDistanceOver { get; set; }

        public double OrganicTreeSupportBottomZDistance { get; set; } = 0.2;
        public double? OrganicTreeSupportBottomZDistanceOver { get; set; }

        public int OrganicTreeInterfaceSupportInfillType { get; set; }
        public int? OrganicTreeInterfaceSupportInfillTypeOver { get; set; }

        public double OrganicTreeSupportTopInterfaceSpacing { get; set; } = 0.5;
        public double? OrganicTreeSupportTopInterfaceSpacingOver { get; set; }

        public double OrganicTreeSupportBottomInterfaceSpacing { get; set; } = 0.5;
        public double? OrganicTreeSupportBottomInterfaceSpacingOver { get; set; }

        /// <summary>
        /// The organic top and bottom interface layer counts default to 2 but, unlike in the hybrid
        /// group, no Generate flags sit beside them in this class.
        /// </summary>
        public int OrganicTreeSupportTopInterfaceLayerCount { get; set; } = 2;
        public int? OrganicTreeSupportTopInterfaceLayerCountOver { get; set; }

        public int OrganicTreeSupportBottomInterfaceLayerCount { get; set; } = 2;
        public int? OrganicTreeSupportBottomInterfaceLayerCountOver { get; set; }
    }
}
