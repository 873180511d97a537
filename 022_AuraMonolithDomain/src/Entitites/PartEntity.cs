/*
 * Holds a part's id, name, model type, model text and three enable flags, and offers static
 * helpers that rebuild project model objects under a new id. Each ToAuraModel overload takes an
 * existing model instance plus an id and returns a fresh instance of the same model type, with
 * every field copied from the source and only the id replaced. None of the helpers read or produce
 * a PartEntity itself, so they act as id-reassigning copy functions for parts, mask parts and
 * layup rules.
 */
#region Using Directives

using System;

using Aura2.Aura.Models.Enums;

#endregion

namespace Aura.Monolith.Domain.Entitites
{
	public class PartEntity
	{
		public System.Guid Id { get; }

		public string Name { get; }

		public ModelType Type { get; }

		/// <summary>
		/// Model is the only settable property; every other value is fixed once the constructor has
		/// run.
		/// </summary>
		public string Model { get; set; }

		public bool IsEnabled { get; }
		public bool IsLayupsEnabled { get; }
		public bool IsMasksEnabled { get; }

		public PartEntity(Guid id, string name, ModelType type, string model, bool isEnabled, bool isLayupsEnabled, bool isMasksEnabled)
		{
			Id = id;
			Name = name;
			Type = type;
			Model = model;
			IsEnabled = isEnabled;
			IsLayupsEnabled = isLayupsEnabled;
			IsMasksEnabled = isMasksEnabled;
		}

		/// <summary>
		/// The Model value is set after construction through an object initializer instead of being
		/// passed to the constructor, so the copy carries both the constructor fields and Model.
		/// </summary>
		public static Aura.Models.Entities.Project.Part ToAuraModel(System.Guid id, Aura.Models.Entities.Project.Part part)
			=> new Aura.Models.Entities.Project.Part(id, part.Name, part.Type, part.IsEnabled, part.IsLayupsEnabled,
				part.IsMasksEnabled)
			{
				Model = part.Model
			};

		/// <summary>
		/// Arguments are positional and many share a type, so a swapped pair of counts or angles
		/// would still compile while silently moving values between fields; the order must follow
		/// the MaskPart constructor exactly, and a field added to MaskPart must be added here too.
		/// </summary>
		public static Aura.Models.Entities.Project.MaskPart ToAuraModel(System.Guid id, Aura.Models.Entities.Project.MaskPart maskPart) =>
			new Aura.Models.Entities.Project.MaskPart(id, maskPart.PartId,
				maskPart.LayerIndex, maskPart.Priority, maskPart.Name, maskPart.Type,
				maskPart.MaskType, maskPart.InfillSBottomTopLayerCount,
				maskPart.Inset0Count, maskPart.InsetXPCount, maskPart.GenerateFiberPerimeters,
				maskPart.InsetFOuterCount, maskPart.InsetFInnerCount,
				maskPart.InsetXPOuterWithFiberCount, maskPart.InsetXPInnerWithFiberCount,
				maskPart.GenerateFiberInfill,
				maskPart.InfillFType, maskPart.InfillFRhombicFillDensity,
				maskPart.InfillFRhombicFirstRibAngle, maskPart.InfillFRhombicSecondRibAngle,
				maskPart.InfillFAnisogridFillDensity, maskPart.InfillFAnisogridFillAngle,
				maskPart.InfillFAnisogridRibsAngle, maskPart.InfillFIsogridFillDensity,
				maskPart.InfillFIsogridFillAngle,
				maskPart.InfillFTetragridFillDensity,
				maskPart.InfillFTetragridFillAngle, maskPart.InfillFTetragridRibsAngle,
				maskPart.InfillFTetragridSideAngle, maskPart.InfillFSolidAngleList,
				maskPart.InfillPCellularFillDensity, maskPart.InfillPCellularMultiLineCount,
				maskPart.InfillPCellularAnchorLengthMM, maskPart.InfillPCellularAnchorMaximumLengthMM,
				maskPart.InfillPCellularFillType,
				maskPart.InfillPCellularFillAngle, maskPart.InfillPCellularFillAngleStep,
				maskPart.InfillSTopLayerCount,
				maskPart.InfillSBottomLayerCount)
			{
				Model = maskPart.Model
			};

		/// <summary>
		/// Built the same way as the mask-part copy, with positional arguments that must track the
		/// LayupRule constructor's parameter order, plus start and end heights in millimetres and
		/// no initializer block.
		/// </summary>
		public static Aura.Models.Entities.Project.LayupRule ToAuraModel(System.Guid id, Aura.Models.Entities.Project.LayupRule limits)
			=> new Aura.Models.Entities.Project.LayupRule(id, limits.PartId, limits.LayerIndex, limits.StartHeightMM,
				limits.EndHeightMM, limits.Priority, limits.Inset0Count, limits.InsetXPCount,
				limits.GenerateFiberPerimeters, limits.InsetFOuterCount, limits.InsetFInnerCount,
				limits.InsetXPOuterWithFiberCount, limits.InsetXPInnerWithFiberCount,
				limits.GenerateFiberInfill, limits.InfillFType,
				limits.InfillFRhombicFillDensity, limits.InfillFRhombicFirstRibAngle,
				limits.InfillFRhombicSecondRibAngle, limits.InfillFAnisogridFillDensity,
				limits.InfillFAnisogridFillAngle, limits.InfillFAnisogridRibsAngle,
				limits.InfillFIsogridFillDensity,
				limits.InfillFIsogridFillAngle, limits.InfillFTetragridFillDensity,
				limits.InfillFTetragridFillAngle,
				limits.InfillFTetragridRibsAngle, limits.InfillFTetragridSideAngle,
				limits.InfillFSolidAngleList,
				limits.InfillPCellularFillDensity, limits.InfillPCellularMultiLineCount,
				limits.InfillPCellularAnchorLengthMM, limits.InfillPCellularAnchorMaximumLengthMM,
				limits.InfillPCellularFillType,
				limits.InfillPCellularFillAngle, limits.InfillPCellularFillAngleStep);
	}
}
