/*
 * Adds to the ProfileDTO record a block of nullable settings for hybrid tree, hybrid classic and
 * organic tree supports, plus general support settings. Every setting is a pair of properties of
 * the same type: the plain name and a twin ending in Over, so adding a setting means adding both.
 * Null means no value is held, and no member here has a default or any validation, so ranges are
 * not enforced. Properties up to SupportObjectFirstLayerGapOver can be changed at any time, while
 * the later ones are init-only. Because ProfileDTO is a record, its generated equality compares
 * these properties along with those from its other partial parts.
 */
namespace Aura.Models.DTO.Settings;

using System.Linq.Expressions;
using System.Text.Json;

using Aura2.Aura.Models.Enums;

public partial record ProfileDTO
{
    /// <summary>
    /// Density is an int while the angle and step are double, so angles keep fractions but density
    /// holds only whole numbers.
    /// </summary>
    public int? HybridTreeSupportBodyFillDensity { get; set; }
    public int? HybridTreeSupportBodyFillDensityOver { get; set; }
    public double? HybridTreeSupportBodyFillAngle { get; set; }
    public double? HybridTreeSupportBodyFillAngleOver { get; set; }
    public double? HybridTreeSupportBodyFillAngleStep { get; set; }
    public double? HybridTreeSupportBodyFillAngleStepOver { get; set; }
    public int? HybridTreeSupportWallCount { get; set; }
    public int? HybridTreeSupportWallCountOver { get; set; }

    /// <summary>
    /// The infill type here is a raw int, unlike SupportInterfaceFillType further down, which uses
    /// the InfillType enum, so any integer can be stored here.
    /// </summary>
    public int? HybridClassicSupportBodyInfillType { get; set; }
    public int? HybridClassicSupportBodyInfillTypeOver { get; set; }
    public double? HybridClassicSupportBasePatternSpacing { get; set; }
    public double? HybridClassicSupportBasePatternSpacingOver { get; set; }
    public double? HybridClassicSupportBaseFillAngle { get; set; }
    public double? HybridClassicSupportBaseFillAngleOver { get; set; }
    public int? HybridClassicSupportWallCount { get; set; }
    public int? HybridClassicSupportWallCountOver { get; set; }

    /// <summary>
    /// The name puts Interface before Support, unlike HybridTreeSupportInterfaceFillAngle on the
    /// next line, so a search by name pattern has to allow for both word orders.
    /// </summary>
    public int? HybridTreeInterfaceSupportInfillType { get; set; }
    public int? HybridTreeInterfaceSupportInfillTypeOver { get; set; }
    public double? HybridTreeSupportInterfaceFillAngle { get; set; }
    public double? HybridTreeSupportInterfaceFillAngleOver { get; set; }
    public double? HybridTreeSupportInterfaceFillAngleStep { get; set; }
    public double? HybridTreeSupportInterfaceFillAngleStepOver { get; set; }
    public double? HybridTreeSupportTopInterfaceSpacing { get; set; }
    public double? HybridTreeSupportTopInterfaceSpacingOver { get; set; }
    public double? HybridTreeSupportBottomInterfaceSpacing { get; set; }
    public double? HybridTreeSupportBottomInterfaceSpacingOver { get; set; }

    public int? HybridClassicInterfaceSupportInfillType { get; set; }
    public int? HybridClassicInterfaceSupportInfillTypeOver { get; set; }
    public double? HybridClassicSupportTopInterfaceSpacing { get; set; }
    public double? HybridClassicSupportTopInterfaceSpacingOver { get; set; }
    public double? HybridClassicSupportBottomInterfaceSpacing { get; set; }
    public double? HybridClassicSupportBottomInterfaceSpacingOver { get; set; }
    /// <summary>
    /// Auto brim flags are bool?, so each has three states: true, false, or null when no value is
    /// held. Each flag sits next to the brim width pair for the same support style.
    /// </summary>
    public bool? HybridTreeSupportAutoBrim { get; set; }
    public bool? HybridTreeSupportAutoBrimOver { get; set; }
    public double? HybridTreeSupportBrimWidth { get; set; }
    public double? HybridTreeSupportBrimWidthOver { get; set; }
    public bool? HybridClassicSupportAutoBrim { get; set; }
    public bool? HybridClassicSupportAutoBrimOver { get; set; }
    public double? HybridClassicSupportBrimWidth { get; set; }
    public double? HybridClassicSupportBrimWidthOver { get; set; }

    /// <summary>
    /// Organic tree settings repeat the hybrid groups and add members that have no hybrid
    /// counterpart in this file, such as mode, expansion, branch diameter angle, Z distances and
    /// interface layer counts.
    /// </summary>
    public int? OrganicTreeSupportBodyInfillType { get; set; }
    public int? OrganicTreeSupportBodyInfillTypeOver { get; set; }

    public int? OrganicTreeSupportBodyFillDensity { get; set; }
    public int? OrganicTreeSupportBodyFillDensityOver { get; set; }

    public double? OrganicTreeSupportBodyFillAngle { get; set; }
    public double? OrganicTreeSupportBodyFillAngleOver { get; set; }
    public double? OrganicTreeSupportBodyFillAngleStep { get; set; }
    public double? OrganicTreeSupportBodyFillAngleStepOver { get; set; }
    /// <summary>
    /// Mode is a plain int with no enum, so the property itself places no limit on which values are
    /// stored.
    /// </summary>
    public int? OrganicTreeSupportMode { get; set; }
    public int? OrganicTreeSupportModeOver { get; set; }
    public double? OrganicTreeSupportExpansion { get; set; }
    public double? OrganicTreeSupportExpansionOver { get; set; }
    public bool? OrganicTreeSupportAutoBrim { get; set; }
    public bool? OrganicTreeSupportAutoBrimOver { get; set; }

    public double? OrganicTreeSupportBrimWidth { get; set; }
    public double? OrganicTreeSupportBrimWidthOver { get; set; }
    public double? OrganicTreeSupportInterfaceFillAngle { get; set; }
    public double? OrganicTreeSupportInterfaceFillAngleOver { get; set; }
    public double? OrganicTreeSupportInterfaceFillAngleStep { get; set; }
    public double? OrganicTreeSupportInterfaceFillAngleStepOver { get; set; }


    public double? OrganicTreeSupportBranchDiameterAngle { get; set; }
    public double? OrganicTreeSupportBranchDiameterAngleOver { get; set; }
    public int? OrganicTreeSupportWallCount { get; set; }
    public int? OrganicTreeSupportWallCountOver { get; set; }
    public double? OrganicTreeSupportXYDistance { get; set; }
    public double? OrganicTreeSupportXYDistanceOver { get; set; }
    public double? OrganicTreeSupportTopZDistance { get; set; }
    public double? OrganicTreeSupportTopZDistanceOver { get; set; }
    public double? OrganicTreeSupportBottomZDistance { get; set; }
    public double? OrganicTreeSupportBottomZDistanceOver { get; set; }

    public int? OrganicTreeInterfaceSupportInfillType { get; set; }
    public int? OrganicTreeInterfaceSupportInfillTypeOver { get; set; }
    public double? OrganicTreeSupportTopInterfaceSpacing { get; set; }
    public double? OrganicTreeSupportTopInterfaceSpacingOver { get; set; }
    public double? OrganicTreeSupportBottomInterfaceSpacing { get; set; }
    public double? OrganicTreeSupportBottomInterfaceSpacingOver { get; set; }
    /// <summary>
    /// Layer counts are int?, so they hold whole layers only; nothing here rejects zero or negative
    /// counts.
    /// </summary>
    public int? OrganicTreeSupportTopInterfaceLayerCount { get; set; }
    public int? OrganicTreeSupportTopInterfaceLayerCountOver { get; set; }
    public int? OrganicTreeSupportBottomInterfaceLayerCount { get; set; }
    public int? OrganicTreeSupportBottomInterfaceLayerCountOver { get; set; }
    /// <summary>
    /// This is the last settable pair; every member after it is init-only.
    /// </summary>
    public double? SupportObjectFirstLayerGap { get; set; }
    public double? SupportObjectFirstLayerGapOver { get; set; }
    /// <summary>
    /// Because these members are required, every object initializer must assign both properties of
    /// each pair, even if only to null, or the compiler rejects the construction; a constructor
    /// marked SetsRequiredMembers removes that need. Because they are also init-only, a built
    /// object can only get new values through a with expression copy.
    /// </summary>
    public required double? SupportFillAngle { get; init; }
    public required double? SupportFillAngleOver { get; init; }
    public required double? SupportXYDistance { get; init; }
    public required double? SupportXYDistanceOver { get; init; }
    public required double? SupportExpansion { get; init; }
    public required double? SupportExpansionOver { get; init; }
    public required double? SupportTopZDistance { get; init; }
    public required double? SupportTopZDistanceOver { get; init; }
    public required double? SupportBottomZDistance { get; init; }
    public required double? SupportBottomZDistanceOver { get; init; }
    public required double? SupportTopInterfaceSpacing { get; init; }
    public required double? SupportTopInterfaceSpacingOver { get; init; }
    public required double? SupportBottomInterfaceSpacing { get; init; }
    public required double? SupportBottomInterfaceSpacingOver { get; init; }
    /// <summary>
    /// Unlike the int-typed infill members above, this uses the InfillType enum, though a cast can
    /// still store a value the enum does not define.
    /// </summary>
    public required InfillType? SupportInterfaceFillType { get; init; }
    public required InfillType? SupportInterfaceFillTypeOver { get; init; }
    /// <summary>
    /// These interface angle members are init-only but not required, so an initializer may leave
    /// them out and they then stay null.
    /// </summary>
    public double? InterfaceSupportFillAngle { get; init; }
    public double? InterfaceSupportFillAngleOver { get; init; }
    public double? InterfaceSupportFillAngleStep { get; init; }
    public double? InterfaceSupportFillAngleStepOver { get; init; }
}
