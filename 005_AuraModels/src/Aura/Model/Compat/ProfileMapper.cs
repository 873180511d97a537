/*
 * Converts a profile DTO into the settings layer's ProfileSettings type, so code written against
 * that layer can use profiles stored as DTOs. The constructor does the whole conversion in a fixed
 * order. First the identity, then the values the base class declares, then the values declared
 * here. Last comes the layer and fan speed list, rebuilt element by element into the settings
 * model type. The extra properties cover classic, tree, hybrid and organic support, print
 * slowdown, gap fill and wall transition overrides, and infill parameters. Their setters are
 * protected, so outside code can read them but only construction or a subclass can assign them.
 */
using System.Linq;

namespace Aura.Model.Compat
{
    using System.Linq.Expressions;
    using Aura2.Aura.Models.Enums;
    using Aura2.SettingsDB.Enums;
    using Aura2.SettingsDB.Settings.Profile;
    using Aura2.SettingsDB.ValueGeneric;

    /// <summary>
    /// Every instance is built through the base constructor with isTemp set to true. The added
    /// properties are virtual, so a subclass may override how they are read. The constructor still
    /// fills them by the names declared on this class.
    /// </summary>
    public class ProfileMapper : Aura2.SettingsDB.Settings.Profile.ProfileSettings
    {
        /// <summary>
        /// Holds settings-model objects, a different type from the entity objects the DTO carries,
        /// so the DTO's array cannot be assigned directly. After construction it is never null: a
        /// missing or empty source gives an empty array.
        /// </summary>
        public virtual Aura2.SettingsDB.Models.LayersAndFanSpeedsModel[] LayersAndFanSpeedsArray { get; protected set; }

        /// <summary>
        /// The stored values go in as BaseSettings reads a database row; the values this mapper
        /// declares itself are taken by name from the same record.
        /// </summary>
        public ProfileMapper(Aura.Models.DTO.Settings.ProfileDTO dto) : base(isTemp: true)
        {
            // The identity comes from the DTO's Id and is assigned before either fill pass runs.
            GUID = dto.Id;
            // Runs before FillDeclared. If both passes ever assigned the same property, the value
            // from the later pass would be the one kept.
            SettingsDtoValues.Fill(this, dto);
            // The type is fixed to ProfileMapper rather than taken from the instance. A subclass
            // therefore still gets exactly this class's declared set filled, not its own
            // additions.
            SettingsDtoValues.FillDeclared(this, typeof(ProfileMapper), dto);
            // Assigned last, so whatever the fill passes may have done with a property of this
            // name, the converted copy is what remains.
            LayersAndFanSpeedsArray = CopyLayersAndFanSpeedsArray(dto.LayersAndFanSpeedsArray);
        }

        /// <summary>
        /// Classic support settings. Enumerations use ValueSimple and numeric values use
        /// ValueMaxMin. Both are the settings layer's own types, named in full here, not the Compat
        /// subclasses of the same names.
        /// </summary>
        public virtual Aura2.SettingsDB.ValueGeneric.ValueSimple<ClassicSupportBodyInfillType> ClassicSupportBodyInfillType { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueSimple<ClassicSupportGenerationMode> ClassicSupportMode { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<double> SupportBasePatternSpacing { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<double> ClassicSupportBasePatternSpacing { get; protected set; }

        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<double> ClassicSupportBrimWidth { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueSimple<bool> ClassicSupportAutoBrim { get; protected set; }
        /// <summary>
        /// Interface settings for tree and classic support: the spacing of interface lines, the
        /// fill pattern type, and the fill angle with its step, all as double ranges apart from the
        /// pattern.
        /// </summary>
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<double> TreeSupportTopInterfaceSpacing { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<double> TreeSupportBottomInterfaceSpacing { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueSimple<TreeInterfaceSupportInfillType> TreeInterfaceSupportInfillType { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<double> TreeSupportInterfaceFillAngle { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<double> TreeSupportInterfaceFillAngleStep { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueSimple<ClassicInterfaceSupportInfillType> ClassicInterfaceSupportInfillType { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<double> ClassicSupportTopInterfaceSpacing { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<double> ClassicSupportBottomInterfaceSpacing { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<double> ClassicSupportBaseFillAngle { get; protected set; }

        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<double> ClassicSupportXYDistance { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<double> SupportObjectFirstLayerGap { get; protected set; }

        /// <summary>
        /// Expansion and Z distances for classic and tree support, the overhang threshold as whole
        /// degrees in an int range, and classic-only layer height limits, small overhang removal
        /// and wall count.
        /// </summary>
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<double> ClassicSupportExpansion { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<double> TreeSupportExpansion { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<double> TreeSupportTopZDistance { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<double> TreeSupportBottomZDistance { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<double> ClassicSupportInterfaceFillAngle { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<double> ClassicSupportInterfaceFillAngleStep { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<int> SupportThresholdAngleDegree { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<double> ClassicSupportTopZDistance { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<double> ClassicSupportBottomZDistance { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueSimple<bool> ClassicSupportUseIndependentLayerHeight { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<double> ClassicSupportMinLayerHeight { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<double> ClassicSupportMaxLayerHeight { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueSimple<bool> ClassicSupportRemoveSmallOverhang { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<int> ClassicSupportWallCount { get; protected set; }

        /// <summary>
        /// Hybrid support repeats the classic and tree settings under a Hybrid prefix. A hybrid
        /// profile thus keeps its own threshold, distances, layer heights, interface layer counts,
        /// branch geometry, body fill and brim instead of sharing the classic or tree values. Its
        /// mode reuses the TreeSupportGenerationMode enumeration.
        /// </summary>
        public virtual Aura2.SettingsDB.ValueGeneric.ValueSimple<TreeSupportGenerationMode> HybridSupportMode { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueSimple<bool> HybridSupportOnBuildPlateOnly { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<int> HybridSupportThresholdAngleDegree { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueSimple<bool> HybridSupportCriticalRegionsOnly { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueSimple<bool> HybridSupportRemoveSmallOverhangs { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<double> HybridSupportExpansion { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<double> HybridSupportXYDistance { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<double> HybridSupportTopZDistance { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<double> HybridSupportBottomZDistance { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueSimple<bool> HybridSupportUseIndependentLayerHeight { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<double> HybridSupportMinLayerHeight { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<double> HybridSupportMaxLayerHeight { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueSimple<bool> HybridSupportGenerateTopInterface { get; protected set; }
        /// <summary>
        /// Layer counts are int ranges, each paired with the boolean for the matching top or bottom
        /// interface.
        /// </summary>
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<int> HybridSupportTopInterfaceLayerCount { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueSimple<bool> HybridSupportGenerateBottomInterface { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<int> HybridSupportBottomInterfaceLayerCount { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<double> HybridTreeSupportBranchDistance { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<double> HybridTreeSupportBranchDiameter { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<double> HybridTreeSupportBranchAngle { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<double> HybridTreeSupportBranchDiameterAngle { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueSimple<TreeSupportBodyInfillType> HybridTreeSupportBodyInfillType { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<int> HybridTreeSupportBodyFillDensity { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<double> HybridTreeSupportBodyFillAngle { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<double> HybridTreeSupportBodyFillAngleStep { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<int> HybridTreeSupportWallCount { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueSimple<ClassicSupportBodyInfillType> HybridClassicSupportBodyInfillType { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<double> HybridClassicSupportBasePatternSpacing { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<double> HybridClassicSupportBaseFillAngle { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<int> HybridClassicSupportWallCount { get; protected set; }

        public virtual Aura2.SettingsDB.ValueGeneric.ValueSimple<TreeInterfaceSupportInfillType> HybridTreeInterfaceSupportInfillType { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<double> HybridTreeSupportInterfaceFillAngle { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<double> HybridTreeSupportInterfaceFillAngleStep { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<double> HybridTreeSupportTopInterfaceSpacing { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<double> HybridTreeSupportBottomInterfaceSpacing { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueSimple<ClassicInterfaceSupportInfillType> HybridClassicInterfaceSupportInfillType { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<double> HybridClassicSupportTopInterfaceSpacing { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<double> HybridClassicSupportBottomInterfaceSpacing { get; protected set; }

        public virtual Aura2.SettingsDB.ValueGeneric.ValueSimple<bool> HybridTreeSupportAutoBrim { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<double> HybridTreeSupportBrimWidth { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueSimple<bool> HybridClassicSupportAutoBrim { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<double> HybridClassicSupportBrimWidth { get; protected set; }

        /// <summary>
        /// Organic tree support has its own copies again. These include a mode of the same
        /// enumeration type as the hybrid mode, XY and Z distances, and top and bottom interface
        /// layer counts.
        /// </summary>
        public virtual Aura2.SettingsDB.ValueGeneric.ValueSimple<TreeSupportBodyInfillType> OrganicTreeSupportBodyInfillType { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<int> OrganicTreeSupportBodyFillDensity { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<double> OrganicTreeSupportBodyFillAngle { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<double> OrganicTreeSupportBodyFillAngleStep { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueSimple<TreeSupportGenerationMode> OrganicTreeSupportMode { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<double> OrganicTreeSupportExpansion { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueSimple<bool> OrganicTreeSupportAutoBrim { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<double> OrganicTreeSupportBrimWidth { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<double> OrganicTreeSupportInterfaceFillAngle { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<double> OrganicTreeSupportInterfaceFillAngleStep { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<double> OrganicTreeSupportBranchDiameterAngle { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<int> OrganicTreeSupportWallCount { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<double> OrganicTreeSupportXYDistance { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<double> OrganicTreeSupportTopZDistance { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<double> OrganicTreeSupportBottomZDistance { get; protected set; }

        public virtual Aura2.SettingsDB.ValueGeneric.ValueSimple<TreeInterfaceSupportInfillType> OrganicTreeInterfaceSupportInfillType { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<double> OrganicTreeSupportTopInterfaceSpacing { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<double> OrganicTreeSupportBottomInterfaceSpacing { get; protected set; }

        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<int> OrganicTreeSupportTopInterfaceLayerCount { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<int> OrganicTreeSupportBottomInterfaceLayerCount { get; protected set; }

        /// <summary>
        /// Slowdown for layers with a short print time: an on or off switch and a minimum print
        /// speed range.
        /// </summary>
        public virtual Aura2.SettingsDB.ValueGeneric.ValueSimple<bool> EnableSlowDownAtShortPrintTimeLayer { get; protected set; }
        public virtual Aura2.SettingsDB.ValueGeneric.ValueMaxMin<double> MinPrintSpeedForSlowDownAtShortPrintTimeLayer { get; protected set; }

        /// <summary>
        /// Height-based slowdown is stored as plain values, without a range or override wrapper: a
        /// switch plus a start and an end point, each given as a height and a speed.
        /// </summary>
        public virtual bool EnableHeightSlowdown { get; protected set; }

        public virtual double SlowdownStartHeight { get; protected set; }

        public virtual double SlowdownStartSpeed { get; protected set; }

        public virtual double SlowdownEndHeight { get; protected set; }

        public virtual double SlowdownEndSpeed { get; protected set; }

        /// <summary>
        /// Gap fill values exist here only as nullable overrides. Null is a legal state for each of
        /// them, and readers have to handle it.
        /// </summary>
        public bool? GapFillEnabledOver { get; protected set; }

        public double? GapFillFlowRatioOver { get; protected set; }

        public double? GapFillWidthTransitionToleranceOver { get; protected set; }

        public double? GapFillMinLengthOver { get; protected set; }

        public int? GapFillSpeedOver { get; protected set; }

        /// <summary>
        /// Unqualified, ValueMaxMin here resolves to Aura.Model.Compat.ValueMaxMin, because a type
        /// in the enclosing namespace is found before the using directives are searched. That
        /// subclass sets IsEnabled on construction. Each wall transition value is paired with a
        /// nullable value named with an Over suffix, kept apart from the wrapped value.
        /// </summary>
        public virtual ValueMaxMin<double> WallTransitioningThresholdAngle { get; protected set; }
        public double? WallTransitioningThresholdAngleOver { get; protected set; }

        public virtual ValueMaxMin<double> WallTransitioningFilterMargin { get; protected set; }
        public double? WallTransitioningFilterMarginOver { get; protected set; }

        public virtual ValueMaxMin<double> WallTransitionLength { get; protected set; }
        public double? WallTransitionLengthOver { get; protected set; }

        public virtual ValueMaxMin<int> WallDistributionCount { get; protected set; }
        public int? WallDistributionCountOver { get; protected set; }

        public virtual ValueMaxMin<double> MinimumWallWidth { get; protected set; }
        public double? MinimumWallWidthOver { get; protected set; }

        public virtual ValueMaxMin<double> MinimumFeatureSize { get; protected set; }
        public double? MinimumFeatureSizeOver { get; protected set; }

        /// <summary>
        /// Nullable like the other Over values, so it has three states: true, false or unset.
        /// </summary>
        public bool? UseClassicWallGeneratorOver { get; protected set; }

        // InfillP cellular params (stored directly; no ValueMaxMin wrapper).
        public int InfillPCellularMultiLineCount { get; protected set; }
        /// <summary>
        /// Plain doubles, so unlike the ranged values they carry no bounds; the names give the unit
        /// as millimetres.
        /// </summary>
        public double InfillPCellularAnchorLengthMM { get; protected set; }
        public double InfillPCellularAnchorMaximumLengthMM { get; protected set; }

        /// <summary>
        /// These are also the Compat ValueMaxMin. Unlike the support values, these properties are
        /// not virtual, so subclasses cannot override them.
        /// </summary>
        public ValueMaxMin<double> InfillPLateralGridAngle1Degree { get; protected set; }
        public ValueMaxMin<double> InfillPLateralGridAngle2Degree { get; protected set; }
        public ValueMaxMin<double> InfillPLateralTrianglesSideAngleDegree { get; protected set; }
        public ValueMaxMin<double> InfillPLateralHoneycombOverhangAngleDegree { get; protected set; }
        public ValueMaxMin<double> InfillPOctahedralCellsSideAngleDegree { get; protected set; }
        public ValueMaxMin<double> InfillPOctahedralCellsMinLayerOverlapPercent { get; protected set; }
        public ValueMaxMin<double> InfillPCuboidalCellsHeightRatio { get; protected set; }

        /// <summary>
        /// Copies DTO array of LayerAndFanSpeedsModel to Settings LayerAndFanSpeedsModel array
        /// </summary>
        static Aura2.SettingsDB.Models.LayersAndFanSpeedsModel[] CopyLayersAndFanSpeedsArray(Aura.Models.Entities.LayersAndFanSpeedsModel[] source)
        {
            // A null source and an empty source both lead to the empty array below. Otherwise each
            // element becomes a new settings model with the same layer index and the two fan power
            // percentages, in source order. For a source of three entries the result holds three
            // new objects, not the DTO's entities.
            if (source != null && source.Length > 0)
                return source.Select(a => new Aura2.SettingsDB.Models.LayersAndFanSpeedsModel()
                {
                    LayerIndex = a.LayerIndex,
                    AuxiliaryFanPowerPercentage = a.AuxiliaryFanPowerPercentage,
                    ExhaustFanPowerPercentage = a.ExhaustFanPowerPercentage
                }).ToArray();
            // Never null, so the property can be enumerated without a null check.
            return [];
        }
    }
}
