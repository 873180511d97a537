/*
 * Defines an immutable positional record that carries one rule's settings as plain values: ids, a
 * layer index and a height span, a priority, inset counts, fiber perimeter and infill switches,
 * and per-pattern infill densities and angles.
 */
using System;
using Aura2.Aura.Models.Enums;

namespace Aura.Models.DTO.Project;

/// <summary>
/// Being a record, instances compare by value, and a with expression yields a changed copy; nothing
/// here checks ranges or order, such as StartHeightMM against EndHeightMM.
/// </summary>
public record LayupRuleDTO(
    Guid Id,
    Guid PartId,
    int LayerIndex,
    double StartHeightMM,
    double EndHeightMM,

    int Priority,
    int Inset0Count,
    int InsetXPCount,

    bool GenerateFiberPerimeters,

    int InsetFOuterCount,
    int InsetFInnerCount,
    int InsetXPOuterWithFiberCount,
    int InsetXPInnerWithFiberCount,

    bool GenerateFiberInfill,

    FiberInfillType InfillFType,
    int InfillFRhombicFillDensity,
    int InfillFRhombicFirstRibAngle,
    int InfillFRhombicSecondRibAngle,
    int InfillFAnisogridFillDensity,
    int InfillFAnisogridFillAngle,
    int InfillFAnisogridRibsAngle,
    int InfillFIsogridFillDensity,
    int InfillFIsogridFillAngle,
    int InfillFTetragridFillDensity,
    int InfillFTetragridFillAngle,
    int InfillFTetragridRibsAngle,
    int InfillFTetragridSideAngle,
    string InfillFSolidAngleList,

    int InfillPCellularFillDensity,
    int InfillPCellularMultiLineCount,
    double InfillPCellularAnchorLengthMM,
    double InfillPCellularAnchorMaximumLengthMM,
    InfillType InfillPCellularFillType,
    double InfillPCellularFillAngle,
    double InfillPCellularFillAngleStep
);
