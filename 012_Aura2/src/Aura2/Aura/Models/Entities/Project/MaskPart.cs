/*
 * Holds one mask's placement and slicing settings as an immutable record: identity, the owning
 * part's id, layer index and priority, plus perimeter counts, fiber flags and per-pattern infill
 * densities and angles. Only the model text and the mesh can change after construction. New masks
 * come from Create, which seeds every setting from the DefaultValue entries of the object returned
 * by MaskRuleLimits.GetFromColumnName and then attaches the model. Saved masks come back through
 * the JSON constructor, which leaves model and mesh empty for the caller to fill.
 */
using Aura2.Aura.Models.Enums;
using Aura2.Aura.Models.Limits;
using g3;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics.CodeAnalysis;


namespace Aura2.Aura.Models.Entities.Project
{
    /// <summary>
    /// Settings are get-only and neither constructor validates them, so any range rules must
    /// already hold in the values passed in; changing a setting means building a new instance.
    /// </summary>
    public class MaskPart
    {
        public Guid Id { get; }
        /// <summary>
        /// Id of the part this mask belongs to, as passed to Create; nothing here checks that it
        /// matches an existing part.
        /// </summary>
        public Guid PartId { get; }
        public int LayerIndex { get; }
        public int Priority { get; }

        public string Name { get; }
        public string Type { get; }
        /// <summary>
        /// Kept out of JSON, so it is null after deserialization and the caller must set it again;
        /// Create sets it after construction because the JSON constructor has no parameter for it.
        /// </summary>
        [JsonIgnore]
        public string? Model { get; set; }

        /// <summary>
        /// NotMapped keeps the mesh out of the database mapping and JsonIgnore keeps it out of
        /// JSON, so it lives only in memory and is null on every instance unless it is passed to
        /// the private constructor or assigned later.
        /// </summary>
        [NotMapped]
        [JsonIgnore]
        public IMesh? Mesh { get; set; }

        public MaskType MaskType { get; }
        public int InfillSBottomTopLayerCount { get; }
        public int Inset0Count { get; }
        public int InsetXPCount { get; }
        public bool GenerateFiberPerimeters { get; }
        public int InsetFOuterCount { get; }
        public int InsetFInnerCount { get; }
        public int InsetXPOuterWithFiberCount { get; }
        public int InsetXPInnerWithFiberCount { get; }
        public bool GenerateFiberInfill { get; }
        /// <summary>
        /// Selects a fiber infill pattern, yet the density and angle groups below exist for every
        /// pattern at once, and this class stores all of them whatever type is chosen.
        /// </summary>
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
        /// Stored as free text; this class neither parses nor checks the list.
        /// </summary>
        public string InfillFSolidAngleList { get; }

        public int InfillPCellularFillDensity { get; }
        public InfillType InfillPCellularFillType { get; }
        /// <summary>
        /// Unlike the fiber pattern angles, which are whole ints, the cellular angle and its step
        /// are doubles.
        /// </summary>
        public double InfillPCellularFillAngle { get; }
        public double InfillPCellularFillAngleStep { get; }



        /// <summary>
        /// Sets only identity, naming, model and mesh; every mask setting stays at its type's
        /// default: 0 for counts and angles, false for flags, the enum's zero value, and null for
        /// InfillFSolidAngleList.
        /// </summary>
        private MaskPart(Guid id, Guid partId, int layerIndex, int priority, string name, string type, string? model, IMesh? mesh = null)
        {
            Id = id;
            PartId = partId;
            LayerIndex = layerIndex;
            Priority = priority;
            Name = name;
            Type = type;
            Model = model;
            Mesh = mesh;
        }

        /// <summary>
        /// Newtonsoft.Json calls this constructor when deserializing and matches its parameters to
        /// JSON properties by name, so renaming a parameter without its property makes that value
        /// arrive as its type default. It takes neither model nor mesh, so both stay null.
        /// </summary>
        [JsonConstructor]
        public MaskPart(Guid id, Guid partId, int layerIndex, int priority, string name,  string type,
            MaskType maskType, int infillSBottomTopLayerCount, int inset0Count,
            int insetXPCount, bool generateFiberPerimeters, int insetFOuterCount,
            int insetFInnerCount, int insetXPOuterWithFiberCount, int insetXPInnerWithFiberCount,
            bool generateFiberInfill, FiberInfillType infillFType,
            int infillFRhombicFillDensity, int infillFRhombicFirstRibAngle, int infillFRhombicSecondRibAngle,
            int infillFAnisogridFillDensity, int infillFAnisogridFillAngle, int infillFAnisogridRibsAngle,
            int infillFIsogridFillDensity, int infillFIsogridFillAngle,
            int infillFTetragridFillDensity, int infillFTetragridFillAngle, int infillFTetragridRibsAngle, int infillFTetragridSideAngle, string infillFSolidAngleList, int infillPCellularFillDensity,
            InfillType infillPCellularFillType, double infillPCellularFillAngle, double infillPCellularFillAngleStep)
        {
            Id = id;
            PartId = partId;
            LayerIndex = layerIndex;
            Priority = priority;
            Name = name;
            Type = type;
            MaskType = maskType;
            InfillSBottomTopLayerCount = infillSBottomTopLayerCount;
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
            InfillPCellularFillDensity= infillPCellularFillDensity;
            InfillPCellularFillType = infillPCellularFillType;
            InfillPCellularFillAngle = infillPCellularFillAngle;
            InfillPCellularFillAngleStep = infillPCellularFillAngleStep;
        }

        [ExcludeFromCodeCoverage]
        public static MaskPart Create(Guid partId, int layerIndex, int priority, string modelName, string modelType, string model)
        {
            // Every mask setting below comes from this object's DefaultValue entries, so only
            // identity, part, layer, priority, name and type come from the caller.
            var queryLimits = MaskRuleLimits.GetFromColumnName();
            
            // A fresh Guid is generated on each call, so two masks created from the same arguments
            // are still distinct.
            var mask = new MaskPart(
                id: Guid.NewGuid(),
                partId: partId,
                layerIndex: layerIndex,
                priority: priority,
                name: modelName,
                type: modelType,
                maskType: queryLimits.MaskType.DefaultValue,
                infillSBottomTopLayerCount: queryLimits.InfillSBottomTopLayerCount.DefaultValue,
                inset0Count: queryLimits.Inset0Count.DefaultValue,
                insetXPCount: queryLimits.InsetXPCount.DefaultValue,
                generateFiberPerimeters: queryLimits.GenerateFiberPerimeters.DefaultValue,
                insetFOuterCount: queryLimits.InsetFOuterCount.DefaultValue,
                insetFInnerCount: queryLimits.InsetFInnerCount.DefaultValue,
                insetXPOuterWithFiberCount: queryLimits.InsetXPOuterWithFiberCount.DefaultValue,
                insetXPInnerWithFiberCount: queryLimits.InsetXPInnerWithFiberCount.DefaultValue,
                generateFiberInfill: queryLimits.GenerateFiberInfill.DefaultValue,
                infillFType: queryLimits.InfillFType.DefaultValue,
                infillFRhombicFillDensity: queryLimits.InfillFRhombicFillDensity.DefaultValue,
                infillFRhombicFirstRibAngle: queryLimits.InfillFRhombicFirstRibAngle.DefaultValue,
                infillFRhombicSecondRibAngle: queryLimits.InfillFRhombicSecondRibAngle.DefaultValue,
                infillFAnisogridFillDensity: queryLimits.InfillFAnisogridFillDensity.DefaultValue,
                infillFAnisogridFillAngle: queryLimits.InfillFAnisogridFillAngle.DefaultValue,
                infillFAnisogridRibsAngle: queryLimits.InfillFAnisogridRibsAngle.DefaultValue,
                infillFIsogridFillDensity: queryLimits.InfillFIsogridFillDensity.DefaultValue,
                infillFIsogridFillAngle: queryLimits.InfillFIsogridFillAngle.DefaultValue,
                infillFTetragridFillDensity: queryLimits.InfillFTetragridFillDensity.DefaultValue,
                infillFTetragridFillAngle: queryLimits.InfillFTetragridFillAngle.DefaultValue,
                infillFTetragridRibsAngle: queryLimits.InfillFTetragridRibsAngle.DefaultValue,
                infillFTetragridSideAngle: queryLimits.InfillFTetragridSideAngle.DefaultValue,
                infillFSolidAngleList: queryLimits.InfillFSolidAngleList.DefaultValue,
                infillPCellularFillDensity: queryLimits.InfillPCellularFillDensity.DefaultValue,
                infillPCellularFillType: queryLimits.InfillPCellularFillType.DefaultValue,
                infillPCellularFillAngle: queryLimits.InfillPCellularFillAngle.DefaultValue,
                infillPCellularFillAngleStep: queryLimits.InfillPCellularFillAngleStep.DefaultValue);

            // Model is set after construction because the constructor used here has no model
            // parameter; the returned mask has no Mesh.
            mask.Model = model;

            return mask;
        }
    }

}
