/*
 * Stores one part's layer settings for one height band as an immutable record. It holds the
 * identity and range fields, the plastic and fiber perimeter counts, the fiber infill choice with
 * parameters for each pattern, and the cellular plastic infill parameters. Every property is
 * get-only, so values are fixed at construction, and changing a setting means building a new
 * instance. Create makes a fresh rule with a new Id and takes every setting from the DefaultValue
 * entries of a new LayupRuleLimits. The JSON constructor rebuilds a rule with every value exactly
 * as stored.
 */
using Aura2.Aura.Models.Enums;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using Aura.Models.Limits;

namespace Aura.Models.Entities.Project
{
    /// <summary>
    /// No constructor checks ranges or relations between values, so a negative count or an
    /// out-of-range angle is stored as given.
    /// </summary>
    public class LayupRule
    {
        /// <summary>
        /// Create sets this to Guid.NewGuid(), and the JSON constructor keeps the stored value, so
        /// an Id stays the same across a save and reload.
        /// </summary>
        public Guid Id { get; }
        /// <summary>
        /// Links the rule to a part by that part's Id; nothing here checks that such a part exists.
        /// </summary>
        public Guid PartId { get; }
        public int LayerIndex { get; }
        /// <summary>
        /// StartHeightMM and EndHeightMM bound the band in millimetres and are kept as given, with
        /// no check that start lies below end.
        /// </summary>
        public double StartHeightMM { get; }
        public double EndHeightMM { get; }
        /// <summary>
        /// Stored unchanged; this class never compares or orders rules by it.
        /// </summary>
        public int Priority { get; }

        public int Inset0Count { get; }
        public int InsetXPCount { get; }
        /// <summary>
        /// Stored apart from the fiber inset counts below, so those counts keep their values even
        /// while this flag is false.
        /// </summary>
        public bool GenerateFiberPerimeters { get; }
        public int InsetFOuterCount { get; }
        public int InsetFInnerCount { get; }
        public int InsetXPOuterWithFiberCount { get; }
        public int InsetXPInnerWithFiberCount { get; }

        /// <summary>
        /// As with the perimeter flag, the fiber infill parameters below are kept whether this is
        /// true or false.
        /// </summary>
        public bool GenerateFiberInfill { get; }
        /// <summary>
        /// Every pattern group below is stored whatever value this holds, so the other patterns'
        /// settings are kept alongside the selected one.
        /// </summary>
        public FiberInfillType InfillFType { get; }

        /// <summary>
        /// Rhombic
        /// </summary>
        public int InfillFRhombicFillDensity { get; }
        public int InfillFRhombicFirstRibAngle { get; }
        public int InfillFRhombicSecondRibAngle { get; }

        /// <summary>
        /// Anisogrid
        /// </summary>
        public int InfillFAnisogridFillDensity { get; }
        public int InfillFAnisogridFillAngle { get; }
        public int InfillFAnisogridRibsAngle { get; }

        /// <summary>
        /// Isogrid
        /// </summary>
        public int InfillFIsogridFillDensity { get; }
        public int InfillFIsogridFillAngle { get; }

        /// <summary>
        /// Tetragrid
        /// </summary>
        public int InfillFTetragridFillDensity { get; }
        public int InfillFTetragridFillAngle { get; }
        public int InfillFTetragridRibsAngle { get; }
        public int InfillFTetragridSideAngle { get; }

        /// <summary>
        /// Solid
        /// </summary>
        public string InfillFSolidAngleList { get; }

        /// <summary>
        /// The cellular plastic infill settings have no enable flag or pattern switch of their own
        /// in this class.
        /// </summary>
        public int InfillPCellularFillDensity { get; }
        public int InfillPCellularMultiLineCount { get; }
        public double InfillPCellularAnchorLengthMM { get; }
        public double InfillPCellularAnchorMaximumLengthMM { get; }

        /// <summary>
        /// Uses InfillType, a different enum from the FiberInfillType of InfillFType.
        /// </summary>
        public InfillType InfillPCellularFillType { get; }
        public double InfillPCellularFillAngle { get; }
        /// <summary>
        /// The cellular fill angle and its step are doubles, whereas every fiber infill angle above
        /// is an int.
        /// </summary>
        public double InfillPCellularFillAngleStep { get; }
        
        private LayupRule(
            Guid id,
            Guid partId,
            int layerIndex,
            double startHeightMM,
            double endHeightMM,
            int priority)
        {
            Id = id;
            PartId = partId;
            LayerIndex = layerIndex;
            StartHeightMM = startHeightMM;
            EndHeightMM = endHeightMM;
            Priority = priority;
        }

        /// <summary>
        /// System.Text.Json must build the object through this constructor because the properties
        /// are get-only. Each parameter binds to the property whose name matches it ignoring case,
        /// so renaming one side without the other makes deserialization fail.
        /// </summary>
        [JsonConstructor]
        public LayupRule(
            Guid id,
            Guid partId,
            int layerIndex,
            double startHeightMM,
            double endHeightMM,
            int priority,
            
            int inset0Count,
            int insetXPCount,
            bool generateFiberPerimeters,
            int insetFOuterCount,
            int insetFInnerCount,
            int insetXPOuterWithFiberCount,
            int insetXPInnerWithFiberCount,

            bool generateFiberInfill,
            FiberInfillType infillFType,

            // Rhombic
            int infillFRhombicFillDensity,
            int infillFRhombicFirstRibAngle,
            int infillFRhombicSecondRibAngle,

            // Anisogrid
            int infillFAnisogridFillDensity,
            int infillFAnisogridFillAngle,
            int infillFAnisogridRibsAngle,

            // Isogrid
            int infillFIsogridFillDensity,
            int infillFIsogridFillAngle,

            // Tetragrid
            int infillFTetragridFillDensity,
            int infillFTetragridFillAngle,
            int infillFTetragridRibsAngle,
            int infillFTetragridSideAngle,

            // Solid
            string infillFSolidAngleList,

            int infillPCellularFillDensity,
            int infillPCellularMultiLineCount,
            double infillPCellularAnchorLengthMM,
            double infillPCellularAnchorMaximumLengthMM,

            InfillType infillPCellularFillType,
            double infillPCellularFillAngle,
            double infillPCellularFillAngleStep)
        {
            // Copies each argument straight into its property with no defaulting. A JSON document
            // lacking a setting therefore yields that type's default (0, false or null), not the
            // LayupRuleLimits default.
            Id = id;
            PartId = partId;
            LayerIndex = layerIndex;
            StartHeightMM = startHeightMM;
            EndHeightMM = endHeightMM;
            Priority = priority;

            Inset0Count = inset0Count;
            InsetXPCount = insetXPCount;
            GenerateFiberPerimeters = generateFiberPerimeters;
            InsetFOuterCount = insetFOuterCount;
            InsetFInnerCount = insetFInnerCount;
            InsetXPOuterWithFiberCount = insetXPOuterWithFiberCount;
            InsetXPInnerWithFiberCount = insetXPInnerWithFiberCount;

            GenerateFiberInfill = generateFiberInfill;
            InfillFType = infillFType;

            InfillFRhombicFillDensity = infillFRhombicFillDensity;
            InfillFRhombicFirstRibAngle = infillFRhombicFirstRibAngle;
            InfillFRhombicSecondRibAngle = infillFRhombicSecondRibAngle;

            InfillFAnisogridFillDensity = infillFAnisogridFillDensity;
            InfillFAnisogridFillAngle = infillFAnisogridFillAngle;
            InfillFAnisogridRibsAngle = infillFAnisogridRibsAngle;

            InfillFIsogridFillDensity = infillFIsogridFillDensity;
            InfillFIsogridFillAngle = infillFIsogridFillAngle;

            InfillFTetragridFillDensity = infillFTetragridFillDensity;
            InfillFTetragridFillAngle = infillFTetragridFillAngle;
            InfillFTetragridRibsAngle = infillFTetragridRibsAngle;
            InfillFTetragridSideAngle = infillFTetragridSideAngle;

            // The only reference-typed setting, so it can end up null when the JSON omits it.
            InfillFSolidAngleList = infillFSolidAngleList;

            InfillPCellularFillDensity = infillPCellularFillDensity;
            InfillPCellularMultiLineCount = infillPCellularMultiLineCount;
            InfillPCellularAnchorLengthMM = infillPCellularAnchorLengthMM;
            InfillPCellularAnchorMaximumLengthMM = infillPCellularAnchorMaximumLengthMM;

            InfillPCellularFillType = infillPCellularFillType;
            InfillPCellularFillAngle = infillPCellularFillAngle;
            InfillPCellularFillAngleStep = infillPCellularFillAngleStep;
        }

        /// <summary>
        /// Gives a new rule for the given part and band with a fresh Id, and every other setting
        /// comes from the limit defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static LayupRule Create(
            Guid partId,
            int layerIndex,
            double startHeightMM,
            double endHeightMM,
            int priority)
        {
            // A new LayupRuleLimits is built on each call and read only for its DefaultValue
            // entries, so calls share no state.
            var layupRuleLimits = new LayupRuleLimits();

            // Named arguments fill the public constructor, so their order need not follow the
            // parameter list, but every parameter must still be supplied.
            return new LayupRule(
                id: Guid.NewGuid(),
                partId,
                layerIndex,
                startHeightMM,
                endHeightMM,
                priority,
                inset0Count: layupRuleLimits.Inset0Count.DefaultValue,
                insetXPCount: layupRuleLimits.InsetXPCount.DefaultValue,
                generateFiberPerimeters: layupRuleLimits.GenerateFiberPerimeters.DefaultValue,
                insetFOuterCount: layupRuleLimits.InsetFOuterCount.DefaultValue,
                insetFInnerCount: layupRuleLimits.InsetFInnerCount.DefaultValue,
                insetXPOuterWithFiberCount: layupRuleLimits.InsetXPOuterWithFiberCount.DefaultValue,
                insetXPInnerWithFiberCount: layupRuleLimits.InsetXPInnerWithFiberCount.DefaultValue,
                generateFiberInfill: layupRuleLimits.GenerateFiberInfill.DefaultValue,
                infillFType: layupRuleLimits.InfillFType.DefaultValue,
                infillFRhombicFillDensity: layupRuleLimits.InfillFRhombicFillDensity.DefaultValue,
                infillFRhombicFirstRibAngle: layupRuleLimits.InfillFRhombicFirstRibAngle.DefaultValue,
                infillFRhombicSecondRibAngle: layupRuleLimits.InfillFRhombicSecondRibAngle.DefaultValue,
                infillFAnisogridFillDensity: layupRuleLimits.InfillFAnisogridFillDensity.DefaultValue,
                infillFAnisogridFillAngle: layupRuleLimits.InfillFAnisogridFillAngle.DefaultValue,
                infillFAnisogridRibsAngle: layupRuleLimits.InfillFAnisogridRibsAngle.DefaultValue,
                infillFIsogridFillDensity: layupRuleLimits.InfillFIsogridFillDensity.DefaultValue,
                infillFIsogridFillAngle: layupRuleLimits.InfillFIsogridFillAngle.DefaultValue,
                infillFTetragridFillDensity: layupRuleLimits.InfillFTetragridFillDensity.DefaultValue,
                infillFTetragridFillAngle: layupRuleLimits.InfillFTetragridFillAngle.DefaultValue,
                infillFTetragridRibsAngle: layupRuleLimits.InfillFTetragridRibsAngle.DefaultValue,
                infillFTetragridSideAngle: layupRuleLimits.InfillFTetragridSideAngle.DefaultValue,
                infillFSolidAngleList: layupRuleLimits.InfillFSolidAngleList.DefaultValue,
                infillPCellularFillDensity: layupRuleLimits.InfillPCellularFillDensity.DefaultValue,
                infillPCellularMultiLineCount: layupRuleLimits.InfillPCellularMultiLineCount.DefaultValue,
                infillPCellularAnchorLengthMM: layupRuleLimits.InfillPCellularAnchorLengthMM.DefaultValue,
                infillPCellularAnchorMaximumLengthMM: layupRuleLimits.InfillPCellularAnchorMaximumLengthMM.DefaultValue,
                infillPCellularFillType: layupRuleLimits.InfillPCellularFillType.DefaultValue,
                infillPCellularFillAngle: layupRuleLimits.InfillPCellularFillAngle.DefaultValue,
                infillPCellularFillAngleStep: layupRuleLimits.InfillPCellularFillAngleStep.DefaultValue);
        }
    }
}
