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
        // Every field is copied one-to-one, so adding a rule property needs matching edits in both
        // Map methods or the value is silently lost.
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
        // Mirror of the DTO-to-entity map; a round trip keeps all values only while both argument
        // lists stay in step.
        return new(
            id: layupRule.Id,
            partId: layupRule.PartId,
            layerIndex: layupRule.LayerIndex,
            startHeightMM: layupRule.StartHeightMM,
            endHeightMM: layupRule.EndHeightMM,
            priority: layupRule.Priority,
            inset0Count: layupRule.Inset0Count,
            insetXPCount: layupRule.InsetXPCount,
            generateFiberPerimeters: layupRule.GenerateFiberPerimeters,
            insetFOuterCount: layupRule.InsetFOuterCount,
            insetFInnerCount: layupRule.InsetFInnerCount,
            insetXPOuterWithFiberCount: layupRule.InsetXPOuterWithFiberCount,
            insetXPInnerWithFiberCount: layupRule.InsetXPInnerWithFiberCount,
            generateFiberInfill: layupRule.GenerateFiberInfill,
            infillFType: layupRule.InfillFType,
            infillFRhombicFillDensity: layupRule.InfillFRhombicFillDensity,
            infillFRhombicFirstRibAngle: layupRule.InfillFRhombicFirstRibAngle,
            infillFRhombicSecondRibAngle: layupRule.InfillFRhombicSecondRibAngle,
            infillFAnisogridFillDensity: layupRule.InfillFAnisogridFillDensity,
            infillFAnisogridFillAngle: layupRule.InfillFAnisogridFillAngle,
            infillFAnisogridRibsAngle: layupRule.InfillFAnisogridRibsAngle,
            infillFIsogridFillDensity: layupRule.InfillFIsogridFillDensity,
            infillFIsogridFillAngle: layupRule.InfillFIsogridFillAngle,
            infillFTetragridFillDensity: layupRule.InfillFTetragridFillDensity,
            infillFTetragridFillAngle: layupRule.InfillFTetragridFillAngle,
            infillFTetragridRibsAngle: layupRule.InfillFTetragridRibsAngle,
            infillFTetragridSideAngle: layupRule.InfillFTetragridSideAngle,
            infillFSolidAngleList: layupRule.InfillFSolidAngleList,
            infillPCellularFillDensity: layupRule.InfillPCellularFillDensity,
            infillPCellularMultiLineCount: layupRule.InfillPCellularMultiLineCount,
            infillPCellularAnchorLengthMM: layupRule.InfillPCellularAnchorLengthMM,
            infillPCellularAnchorMaximumLengthMM: layupRule.InfillPCellularAnchorMaximumLengthMM,
            infillPCellularFillType: layupRule.InfillPCellularFillType,
            infillPCellularFillAngle: layupRule.InfillPCellularFillAngle,
            infillPCellularFillAngleStep: layupRule.InfillPCellularFillAngleStep
        );
    }
}
