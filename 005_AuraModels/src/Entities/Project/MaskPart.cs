/*
 * Holds the slicing rules for one mask region of a part. It stores identity and placement fields
 * (part id, layer index, priority, name, type), the model text and an optional in-memory mesh, and
 * a flat set of layer, inset and infill settings for fiber and plastic. The JSON constructor sets
 * every rule property but not Model or Mesh, because both are excluded from JSON. Create fills
 * every rule from the defaults of a new MaskRuleLimits and then assigns Model. All rule properties
 * are get-only, so changing a rule means building a new instance.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using Aura2.Aura.Models.Enums;
using Aura.Models.Limits;
using g3;

namespace Aura.Models.Entities.Project
{
    public class MaskPart
    {
        public Guid Id { get; }
        public Guid PartId { get; }
        public int LayerIndex { get; }
        public int Priority { get; }
        public string Name { get; }
        public string Type { get; }

        /// <summary>
        /// Unlike the rule properties this has a setter, because JSON never supplies it: a
        /// deserialized instance has Model null until a caller sets it, and Create sets it only
        /// after the constructor has run.
        /// </summary>
        [JsonIgnore]
        public string Model { get; set; }


        /// <summary>
        /// NotMapped keeps this out of the DataAnnotations schema mapping and JsonIgnore keeps it
        /// out of JSON, so it lives only in memory. It stays null unless passed to the private
        /// constructor or set afterwards.
        /// </summary>
        [NotMapped]
        [JsonIgnore]
        public IMesh? Mesh { get; set; }

        public MaskType MaskType { get; }
        //  Layers
        public int InfillSBottomTopLayerCount { get; }

        // Inset Rules
        public int Inset0Count { get; }
        public int InsetXPCount { get; }
        public bool GenerateFiberPerimeters { get; }
        //  Fiber Inset Rules
        public int InsetFOuterCount { get; }
        public int InsetFInnerCount { get; }
        public int InsetXPOuterWithFiberCount { get; }
        public int InsetXPInnerWithFiberCount { get; }

        //  Fiber Infill Rules

        public bool GenerateFiberInfill { get; }
        /// <summary>
        /// The rhombic, anisogrid, isogrid and tetragrid groups below are all stored whatever this
        /// value is; this class does not choose between them.
        /// </summary>
        public FiberInfillType InfillFType { get; }
        //   rhombic
        public int InfillFRhombicFillDensity { get; }
        public int InfillFRhombicFirstRibAngle { get; }
        public int InfillFRhombicSecondRibAngle { get; }
        //   anisogrid
        public int InfillFAnisogridFillDensity { get; }
        public int InfillFAnisogridFillAngle { get; }
        public int InfillFAnisogridRibsAngle { get; }
        //   isogrid
        public int InfillFIsogridFillDensity { get; }
        public int InfillFIsogridFillAngle { get; }
        //   tetragrid
        public int InfillFTetragridFillDensity { get; }
        public int InfillFTetragridFillAngle { get; }
        public int InfillFTetragridRibsAngle { get; }
        public int InfillFTetragridSideAngle { get; }

        // solid
        public string InfillFSolidAngleList { get; }
        /// <summary>
        /// The plastic cellular infill settings mix int and double types, so a JSON number with a
        /// fraction is accepted only for the double ones.
        /// </summary>
        public int InfillPCellularFillDensity { get; }
        public int InfillPCellularMultiLineCount { get; }
        public double InfillPCellularAnchorLengthMM { get; }
        public double InfillPCellularAnchorMaximumLengthMM { get; }
        public InfillType InfillPCellularFillType { get; }
        public double InfillPCellularFillAngle { get; }
        public double InfillPCellularFillAngleStep { get; }
        /// <summary>
        /// This class sets InfillSTopLayerCount, InfillSBottomLayerCount and
        /// InfillSBottomTopLayerCount separately and never checks them against each other.
        /// </summary>
        public int InfillSTopLayerCount { get; }
        public int InfillSBottomLayerCount { get; }
        /// <summary>
        /// Sets only identity, model and mesh. Every rule property keeps its type default: 0 for
        /// numbers, false for flags, the zero enum value, and null for InfillFSolidAngleList.
        /// </summary>
        private MaskPart(Guid id, Guid partId, int layerIndex, int priority, string name, string type,
            string model, IMesh? mesh = null)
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
        /// System.Text.Json can fill get-only properties only through this constructor. It matches
        /// each parameter to a property by name, ignoring case, and throws if a name has no
        /// matching property. A new rule property therefore needs a parameter here, an assignment
        /// below and an argument in Create. No ranges are checked, so any value in the JSON is
        /// stored as given.
        /// </summary>
        [JsonConstructor]
        public MaskPart(Guid id, Guid partId, int layerIndex, int priority, string name, string type,
            MaskType maskType,
            int infillSBottomTopLayerCount,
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
            int infillPCellularMultiLineCount,
            double infillPCellularAnchorLengthMM,
            double infillPCellularAnchorMaximumLengthMM,
            InfillType infillPCellularFillType,
            double infillPCellularFillAngle,
            double infillPCellularFillAngleStep,
            int infillSTopLayerCount,
            int infillSBottomLayerCount)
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
            InfillPCellularFillDensity = infillPCellularFillDensity;
            InfillPCellularMultiLineCount = infillPCellularMultiLineCount;
            InfillPCellularAnchorLengthMM = infillPCellularAnchorLengthMM;
            InfillPCellularAnchorMaximumLengthMM = infillPCellularAnchorMaximumLengthMM;
            InfillPCellularFillType = infillPCellularFillType;
            InfillPCellularFillAngle = infillPCellularFillAngle;
            InfillPCellularFillAngleStep = infillPCellularFillAngleStep;
            InfillSTopLayerCount = infillSTopLayerCount;
            InfillSBottomLayerCount = infillSBottomLayerCount;
        }

        /// <summary>
        /// Create has no logic of its own beyond forwarding defaults, so it is left out of coverage
        /// measurement.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static MaskPart Create(Guid partId, int layerIndex, int priority, string modelName, string modelType, string model)
        {
            // A new limits object is built on each call, and only the DefaultValue of each limit
            // is read from it.
            var limits = new MaskRuleLimits();
            // The arguments are positional and must follow the constructor's parameter order
            // exactly. Many neighbouring parameters are ints, so swapping two of them still
            // compiles but stores each default in the wrong property. The object initializer
            // assigns Model after construction, and Mesh stays null.
            return new(Guid.NewGuid(), partId, layerIndex, priority, modelName, modelType, limits.MaskType.DefaultValue, limits.InfillSBottomTopLayerCount.DefaultValue,
                limits.Inset0Count.DefaultValue, limits.InsetXPCount.DefaultValue, limits.GenerateFiberPerimeters.DefaultValue,
                limits.InsetFOuterCount.DefaultValue, limits.InsetFInnerCount.DefaultValue, limits.InsetXPOuterWithFiberCount.DefaultValue,
                limits.InsetXPInnerWithFiberCount.DefaultValue, limits.GenerateFiberInfill.DefaultValue, limits.InfillFType.DefaultValue,
                limits.InfillFRhombicFillDensity.DefaultValue, limits.InfillFRhombicFirstRibAngle.DefaultValue, limits.InfillFRhombicSecondRibAngle.DefaultValue,
                limits.InfillFAnisogridFillDensity.DefaultValue, limits.InfillFAnisogridFillAngle.DefaultValue, limits.InfillFAnisogridRibsAngle.DefaultValue,
                limits.InfillFIsogridFillDensity.DefaultValue, limits.InfillFIsogridFillAngle.DefaultValue,
                limits.InfillFTetragridFillDensity.DefaultValue, limits.InfillFTetragridFillAngle.DefaultValue, limits.InfillFTetragridRibsAngle.DefaultValue,
                limits.InfillFTetragridSideAngle.DefaultValue, limits.InfillFSolidAngleList.DefaultValue,
                limits.InfillPCellularFillDensity.DefaultValue, limits.InfillPCellularMultiLineCount.DefaultValue, limits.InfillPCellularAnchorLengthMM.DefaultValue,
                limits.InfillPCellularAnchorMaximumLengthMM.DefaultValue, limits.InfillPCellularFillType.DefaultValue, limits.InfillPCellularFillAngle.DefaultValue, limits.InfillPCellularFillAngleStep.DefaultValue,
                limits.InfillSTopLayerCount.DefaultValue, limits.InfillSBottomLayerCount.DefaultValue)
            { Model = model };
        }
    }
}
