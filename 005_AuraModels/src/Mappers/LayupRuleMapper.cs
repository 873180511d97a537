/*
 * Copies layup rule settings between the LayupRule entity and LayupRuleDTO, field by field under
 * the same names in both directions. A rule carries a part id, a layer index and a start and end
 * height in millimetres. It also has a priority, perimeter inset counts, fiber-perimeter and
 * fiber-infill switches, and parameter groups for each fiber infill type and the cellular plastic
 * infill. Unlike the extruder mappers, there are no "Over" pairs and no owner ids to null out. The
 * two overloads are not virtual, so subclasses cannot change either direction.
 */
using Aura.Models.DTO.Project;
using Aura.Models.Entities.Project;

namespace Aura.Models.Mappers;

/// <summary>
/// Provides from/to transformations between a LayupRule entity and a DTOs.
/// </summary>
public class LayupRuleMapper
{
    /// <summary>
    /// Transforms LayupRule DTO to entity object.
    /// </summary>
    public LayupRule Map(LayupRuleDTO dto)
    {
        // Every DTO property is passed straight to the entity constructor with no defaults, checks
        // or unit changes. Values such as heights, densities and angles reach the entity exactly
        // as the DTO holds them. All the parameter groups for the Rhombic, Anisogrid, Isogrid,
        // Tetragrid and solid fiber infills are copied whatever InfillFType says, so values for
        // inactive types survive a round trip. InfillFSolidAngleList is handed over as the same
        // reference; this method builds no new list.
        return new(
            id: dto.Id,
            partId: dto.PartId,
            layerIndex: dto.LayerIndex,
            startHeightMM: dto.StartHeightMM,
            endHeightMM: dto.EndHeightMM,
            priority: dto.Priority,
            inset0Count: dto.Inset0Count,
            insetXPCount: dto.InsetXPCount,
            generateFiberPerimeters: dto.GenerateFiberPerimeters,
            insetFOuterCount: dto.InsetFOuterCount,
            insetFInnerCount: dto.InsetFInnerCount,
            insetXPOuterWithFiberCount: dto.InsetXPOuterWithFiberCount,
            insetXPInnerWithFiberCount: dto.InsetXPInnerWithFiberCount,
            generateFiberInfill: dto.GenerateFiberInfill,
            infillFType: dto.InfillFType,
            infillFRhombicFillDensity: dto.InfillFRhombicFillDensity,
            infillFRhombicFirstRibAngle: dto.InfillFRhombicFirstRibAngle,
            infillFRhombicSecondRibAngle: dto.InfillFRhombicSecondRibAngle,
            infillFAnisogridFillDensity: dto.InfillFAnisogridFillDensity,
            infillFAnisogridFillAngle: dto.InfillFAnisogridFillAngle,
            infillFAnisogridRibsAngle: dto.InfillFAnisogridRibsAngle,
            infillFIsogridFillDensity: dto.InfillFIsogridFillDensity,
            infillFIsogridFillAngle: dto.InfillFIsogridFillAngle,
            infillFTetragridFillDensity: dto.InfillFTetragridFillDensity,
            infillFTetragridFillAngle: dto.InfillFTetragridFillAngle,
            infillFTetragridRibsAngle: dto.InfillFTetragridRibsAngle,
            infillFTetragridSideAngle: dto.InfillFTetragridSideAngle,
            infillFSolidAngleList: dto.InfillFSolidAngleList,
            infillPCellularFillDensity: dto.InfillPCellularFillDensity,
            infillPCellularMultiLineCount: dto.InfillPCellularMultiLineCount,
            infillPCellularAnchorLengthMM: dto.InfillPCellularAnchorLengthMM,
            infillPCellularAnchorMaximumLengthMM: dto.InfillPCellularAnchorMaximumLengthMM,
            infillPCellularFillType: dto.InfillPCellularFillType,
            infillPCellularFillAngle: dto.InfillPCellularFillAngle,
            infillPCellularFillAngleStep: dto.InfillPCellularFillAngleStep
        );
    }

    /// <summary>
    /// Transforms LayupRule entity to DTO object.
    /// </summary>
    public LayupRuleDTO Map(LayupRule layupRule)
    {
        // This is the exact mirror of the other overload with the same argument list. A field
        // added to one direction has to be added to the other in the same position, or a round
        // trip through the DTO drops it. InfillFSolidAngleList is again passed by reference rather
        // than rebuilt.
        return new(
            Id: layupRule.Id,
            PartId: layupRule.PartId,
            LayerIndex: layupRule.LayerIndex,
            StartHeightMM: layupRule.StartHeightMM,
            EndHeightMM: layupRule.EndHeightMM,
            Priority: layupRule.Priority,
            Inset0Count: layupRule.Inset0Count,
            InsetXPCount: layupRule.InsetXPCount,
            GenerateFiberPerimeters: layupRule.GenerateFiberPerimeters,
            InsetFOuterCount: layupRule.InsetFOuterCount,
            InsetFInnerCount: layupRule.InsetFInnerCount,
            InsetXPOuterWithFiberCount: layupRule.InsetXPOuterWithFiberCount,
            InsetXPInnerWithFiberCount: layupRule.InsetXPInnerWithFiberCount,
            GenerateFiberInfill: layupRule.GenerateFiberInfill,
            InfillFType: layupRule.InfillFType,
            InfillFRhombicFillDensity: layupRule.InfillFRhombicFillDensity,
            InfillFRhombicFirstRibAngle: layupRule.InfillFRhombicFirstRibAngle,
            InfillFRhombicSecondRibAngle: layupRule.InfillFRhombicSecondRibAngle,
            InfillFAnisogridFillDensity: layupRule.InfillFAnisogridFillDensity,
            InfillFAnisogridFillAngle: layupRule.InfillFAnisogridFillAngle,
            InfillFAnisogridRibsAngle: layupRule.InfillFAnisogridRibsAngle,
            InfillFIsogridFillDensity: layupRule.InfillFIsogridFillDensity,
            InfillFIsogridFillAngle: layupRule.InfillFIsogridFillAngle,
            InfillFTetragridFillDensity: layupRule.InfillFTetragridFillDensity,
            InfillFTetragridFillAngle: layupRule.InfillFTetragridFillAngle,
            InfillFTetragridRibsAngle: layupRule.InfillFTetragridRibsAngle,
            InfillFTetragridSideAngle: layupRule.InfillFTetragridSideAngle,
            InfillFSolidAngleList: layupRule.InfillFSolidAngleList,
            InfillPCellularFillDensity: layupRule.InfillPCellularFillDensity,
            InfillPCellularMultiLineCount: layupRule.InfillPCellularMultiLineCount,
            InfillPCellularAnchorLengthMM: layupRule.InfillPCellularAnchorLengthMM,
            InfillPCellularAnchorMaximumLengthMM: layupRule.InfillPCellularAnchorMaximumLengthMM,
            InfillPCellularFillType: layupRule.InfillPCellularFillType,
            InfillPCellularFillAngle: layupRule.InfillPCellularFillAngle,
            InfillPCellularFillAngleStep: layupRule.InfillPCellularFillAngleStep
        );
    }
}
