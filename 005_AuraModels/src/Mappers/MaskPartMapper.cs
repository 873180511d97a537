/*
 * Converts mask parts between the DTO and entity forms. MapAsync feeds the DTO's values
 * positionally into the MaskPart constructor, with a fixed "STL" in the sixth slot, and sets Model
 * afterwards. Map goes the other way through the named parameters of MaskPartDTO. Neither
 * direction checks its input for null, so a null argument throws NullReferenceException on the
 * first member read.
 */
using Aura.Models.DTO.Project;
using Aura.Models.Entities.Project;

namespace Aura.Models.Mappers
{
    /// <summary>
    /// Holds no fields, so one instance can serve any number of calls.
    /// </summary>
    public class MaskPartMapper
    {
        /// <summary>
        /// Returns an already completed task, since nothing inside awaits.
        /// </summary>
        public async Task<MaskPart> MapAsync(MaskPartDTO dto)
        {
            // These arguments are positional, so each must sit in the constructor's matching slot.
            // Swapping two adjacent values of the same type still compiles and silently fills the
            // wrong fields. The DTO's InfillPSolidBottomTopLayerCount goes into the eighth slot,
            // which Map pairs with the entity's InfillSBottomTopLayerCount. Each call passes "STL"
            // regardless of the DTO's contents.
            var part = new MaskPart(
                dto.Id,
                dto.PartId,
                dto.LayerIndex,
                dto.Priority,
                dto.Name,
                "STL",
                dto.MaskType,
                dto.InfillPSolidBottomTopLayerCount,
                dto.Inset0Count,
                dto.InsetXPCount,
                dto.GenerateFiberPerimeters,
                dto.InsetFOuterCount,
                dto.InsetFInnerCount,
                dto.InsetXPOuterWithFiberCount,
                dto.InsetXPInnerWithFiberCount,
                dto.GenerateFiberInfill,
                dto.InfillFType,
                dto.InfillFRhombicFillDensity,
                dto.InfillFRhombicFirstRibAngle,
                dto.InfillFRhombicSecondRibAngle,
                dto.InfillFAnisogridFillDensity,
                dto.InfillFAnisogridFillAngle,
                dto.InfillFAnisogridRibsAngle,
                dto.InfillFIsogridFillDensity,
                dto.InfillFIsogridFillAngle,
                dto.InfillFTetragridFillDensity,
                dto.InfillFTetragridFillAngle,
                dto.InfillFTetragridRibsAngle,
                dto.InfillFTetragridSideAngle,
                dto.InfillFSolidAngleList,
                dto.InfillPCellularFillDensity,
                dto.InfillPCellularMultiLineCount,
                dto.InfillPCellularAnchorLengthMM,
                dto.InfillPCellularAnchorMaximumLengthMM,
                dto.InfillPCellularFillType,
                dto.InfillPCellularFillAngle,
                dto.InfillPCellularFillAngleStep,
                dto.infillSTopLayerCount,
                dto.infillSBottomLayerCount)
            {
                // Model is not among the constructor arguments, so the initializer sets it after
                // construction.
                Model = dto.Model,
            };
            return part;
        }

        /// <summary>
        /// Named arguments make the order irrelevant here, but each name must match a DTO parameter
        /// exactly. The entity's "STL" string is not passed. A round trip still ends with "STL"
        /// only because MapAsync always writes it again.
        /// </summary>
        public MaskPartDTO Map(MaskPart m)
        {
            // The last two parameters are lower-camel in the DTO and must be spelled that way,
            // while the entity properties they read start with a capital letter.
            return new MaskPartDTO(
                Id: m.Id,
                PartId: m.PartId,
                LayerIndex: m.LayerIndex,
                Priority: m.Priority,
                Name: m.Name,
                Model: m.Model,
                MaskType: m.MaskType,
                InfillPSolidBottomTopLayerCount: m.InfillSBottomTopLayerCount,
                Inset0Count: m.Inset0Count,
                InsetXPCount: m.InsetXPCount,
                GenerateFiberPerimeters: m.GenerateFiberPerimeters,
                InsetFOuterCount: m.InsetFOuterCount,
                InsetFInnerCount: m.InsetFInnerCount,
                InsetXPOuterWithFiberCount: m.InsetXPOuterWithFiberCount,
                InsetXPInnerWithFiberCount: m.InsetXPInnerWithFiberCount,
                GenerateFiberInfill: m.GenerateFiberInfill,
                InfillFType: m.InfillFType,
                InfillFRhombicFillDensity: m.InfillFRhombicFillDensity,
                InfillFRhombicFirstRibAngle: m.InfillFRhombicFirstRibAngle,
                InfillFRhombicSecondRibAngle: m.InfillFRhombicSecondRibAngle,
                InfillFAnisogridFillDensity: m.InfillFAnisogridFillDensity,
                InfillFAnisogridFillAngle: m.InfillFAnisogridFillAngle,
                InfillFAnisogridRibsAngle: m.InfillFAnisogridRibsAngle,
                InfillFIsogridFillDensity: m.InfillFIsogridFillDensity,
                InfillFIsogridFillAngle: m.InfillFIsogridFillAngle,
                InfillFTetragridFillDensity: m.InfillFTetragridFillDensity,
                InfillFTetragridFillAngle: m.InfillFTetragridFillAngle,
                InfillFTetragridRibsAngle: m.InfillFTetragridRibsAngle,
                InfillFTetragridSideAngle: m.InfillFTetragridSideAngle,
                InfillFSolidAngleList: m.InfillFSolidAngleList,
                InfillPCellularFillDensity: m.InfillPCellularFillDensity,
                InfillPCellularMultiLineCount: m.InfillPCellularMultiLineCount,
                InfillPCellularAnchorLengthMM: m.InfillPCellularAnchorLengthMM,
                InfillPCellularAnchorMaximumLengthMM: m.InfillPCellularAnchorMaximumLengthMM,
                InfillPCellularFillType: m.InfillPCellularFillType,
                InfillPCellularFillAngle: m.InfillPCellularFillAngle,
                InfillPCellularFillAngleStep: m.InfillPCellularFillAngleStep,
                infillSTopLayerCount: m.InfillSTopLayerCount,
                infillSBottomLayerCount: m.InfillSBottomLayerCount
            );
        }
    }

}
