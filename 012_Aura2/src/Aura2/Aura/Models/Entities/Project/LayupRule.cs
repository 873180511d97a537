/*
 * Holds one immutable layup rule: the part it targets, the height band and priority it applies at,
 * and the full set of perimeter and infill settings used there. Every property is get-only and is
 * set once in a constructor, so changing a rule means building a new object. Create builds a fresh
 * rule: it draws a new Id and fills every print setting from the defaults in a new
 * LayupRuleLimits. The JSON constructor restores a saved rule, taking every value from the
 * serialized data.
 */
using Aura2.Aura.Models.Enums;
using Aura2.Aura.Models.Limits;
using Newtonsoft.Json;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Aura2.Aura.Models.Entities.Project
{
    /// <summary>
    /// Правило слоёв - описывает какие параметры печати будут применяться для выбранной детали на выбранной высоте
    ///LayerIndex - порядковый номер Layup в LayupCollection, указывающий на порядок применения Layup к детали
    /// </summary>
    public class LayupRule
    {
        /// <summary>
        /// Sets only the six identity and placement values. Every print setting keeps its language
        /// default: the counts are 0, the flags false, InfillFSolidAngleList null and the enum
        /// properties their zero value.
        /// </summary>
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
        /// Newtonsoft.Json calls this constructor when deserializing and matches JSON properties to
        /// parameters by name, so a parameter renamed apart from its property would receive its
        /// default instead of the saved value. Values are stored as given, with no range checks
        /// against LayupRuleLimits and no check that StartHeightMM lies below EndHeightMM.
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
            int infillFRhombicFillDensity,
            int infillFRhombicFirstRibAngle,
            int infillFRhombicSecondRibAngle,
            int infillFAnisogridFillDensity,
            int infillFAnisogridFillAngle,
            int infillFAnisogridRibsAngle,
            int infillFIsogridFillDensity,
            int infillFIsogridFillAngle,
            int infillFTetragridFillDensity,
            int infillFTetragridFillAngle,
            int infillFTetragridRibsAngle,
            int infillFTetragridSideAngle,
            string infillFSolidAngleList,
            int infillPCellularFillDensity,
            InfillType infillPCellularFillType,
            double infillPCellularFillAngle,
            double infillPCellularFillAngleStep)
        {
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
            InfillFSolidAngleList = infillFSolidAngleList;
            InfillPCellularFillDensity = infillPCellularFillDensity;
            InfillPCellularFillType = infillPCellularFillType;
            InfillPCellularFillAngle = infillPCellularFillAngle;
            InfillPCellularFillAngleStep = infillPCellularFillAngleStep;


        }

        /// <summary>
        /// ExcludeFromCodeCoverage keeps coverage tools from counting this method.
        /// </summary>
        [
            ExcludeFromCodeCoverage
        ]
        public static LayupRule Create(
            Guid partId,
            int layerIndex,
            double startHeightMM,
            double endHeightMM,
            int priority)
        {
            // A fresh LayupRuleLimits is built on each call, and only its DefaultValue members are
            // read. Arguments are passed by position and many neighbouring parameters share the
            // int type, so swapping two of them still compiles but puts each default into the
            // wrong property. The order here must follow the JSON constructor's parameter list
            // exactly.
            LayupRuleLimits layupRuleLimits = new LayupRuleLimits();
            return new LayupRule(
                Guid.NewGuid(),
                partId,
                layerIndex,
                startHeightMM,
                endHeightMM,
                priority,
                layupRuleLimits.Inset0Count.DefaultValue,
                layupRuleLimits.InsetXPCount.DefaultValue,
                layupRuleLimits.GenerateFiberPerimeters.DefaultValue,
                layupRuleLimits.InsetFOuterCount.DefaultValue,
                layupRuleLimits.InsetFInnerCount.DefaultValue,
                layupRuleLimits.InsetXPOuterWithFiberCount.DefaultValue,
                layupRuleLimits.InsetXPInnerWithFiberCount.DefaultValue,
                layupRuleLimits.GenerateFiberInfill.DefaultValue,
                layupRuleLimits.InfillFType.DefaultValue,
                layupRuleLimits.InfillFRhombicFillDensity.DefaultValue,
                layupRuleLimits.InfillFRhombicFirstRibAngle.DefaultValue,
                layupRuleLimits.InfillFRhombicSecondRibAngle.DefaultValue,
                layupRuleLimits.InfillFAnisogridFillDensity.DefaultValue,
                layupRuleLimits.InfillFAnisogridFillAngle.DefaultValue,
                layupRuleLimits.InfillFAnisogridRibsAngle.DefaultValue,
                layupRuleLimits.InfillFIsogridFillDensity.DefaultValue,
                layupRuleLimits.InfillFIsogridFillAngle.DefaultValue,
                layupRuleLimits.InfillFTetragridFillDensity.DefaultValue,
                layupRuleLimits.InfillFTetragridFillAngle.DefaultValue,
                layupRuleLimits.InfillFTetragridRibsAngle.DefaultValue,
                layupRuleLimits.InfillFTetragridSideAngle.DefaultValue,
                layupRuleLimits.InfillFSolidAngleList.DefaultValue,
                layupRuleLimits.InfillPCellularFillDensity.DefaultValue,
                layupRuleLimits.InfillPCellularFillType.DefaultValue,
                layupRuleLimits.InfillPCellularFillAngle.DefaultValue,
                layupRuleLimits.InfillPCellularFillAngleStep.DefaultValue);
        }

        /// <summary>
        /// Generated by Create with Guid.NewGuid, or restored unchanged from JSON.
        /// </summary>
        public Guid Id { get; }
        public Guid PartId { get; }
        public int LayerIndex { get; }
        /// <summary>
        /// Height band in millimetres where the rule applies; both ends are stored exactly as
        /// passed.
        /// </summary>
        public double StartHeightMM { get; }
        public double EndHeightMM { get; }

        public int Priority { get; }

        /// <summary>
        /// Perimeter settings; in a rule made by Create, each one starts from the matching
        /// LayupRuleLimits default.
        /// </summary>
        public int Inset0Count { get; }
        public int InsetXPCount { get; }
        public bool GenerateFiberPerimeters { get; }
        public int InsetFOuterCount { get; }
        public int InsetFInnerCount { get; }
        public int InsetXPOuterWithFiberCount { get; }
        public int InsetXPInnerWithFiberCount { get; }

        /// <summary>
        /// Density and angle values for each fiber pattern are stored side by side, whatever value
        /// InfillFType holds.
        /// </summary>
        public bool GenerateFiberInfill { get; }
        public FiberInfillType InfillFType { get; }
        public int InfillFRhombicFillDensity { get; }
        public int InfillFRhombicFirstRibAngle { get; }
        public int InfillFRhombicSecondRibAngle { get; }
        public int InfillFAnisogridFillDensity { get; }
        public int InfillFAnisogridFillAngle { get; }
        public int InfillFAnisogridRibsAngle { get; }
        public int InfillFIsogridFillDensity { get; }
        public int InfillFIsogridFillAngle { get; }
        public int InfillFTetragridFillDensity { get; }
        public int InfillFTetragridFillAngle { get; }
        public int InfillFTetragridRibsAngle { get; }
        public int InfillFTetragridSideAngle { get; }
        /// <summary>
        /// Kept as a single string; nothing in this class parses or checks it.
        /// </summary>
        public string InfillFSolidAngleList { get; }
        /// <summary>
        /// Plastic cellular infill settings. Unlike the integer fiber angles, its angle and angle
        /// step are doubles, so fractional values are kept.
        /// </summary>
        public int InfillPCellularFillDensity { get; }
        public InfillType InfillPCellularFillType { get; }
        public double InfillPCellularFillAngle { get; }
        public double InfillPCellularFillAngleStep { get; }
    }
}
