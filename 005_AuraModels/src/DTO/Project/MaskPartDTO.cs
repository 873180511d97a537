/*
 * Carries one mask part's settings as a single immutable value: its identity and place in the
 * layer order, perimeter and inset counts, fiber infill parameters for several grid patterns, and
 * cellular infill settings.
 */
using Aura2.Aura.Models.Enums;

namespace Aura.Models.DTO.Project;

/// <summary>
/// As a positional record it gets value equality over every parameter, init-only properties and a
/// Deconstruct in declaration order, so adding or reordering parameters breaks existing positional
/// constructor calls and deconstructions.
/// </summary>
public record MaskPartDTO(
    Guid Id,
    Guid PartId,
    int LayerIndex,
    int Priority,
    string? Name,
    string? Model,
    MaskType MaskType,
    int InfillPSolidBottomTopLayerCount,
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
    string? InfillFSolidAngleList,
    int InfillPCellularFillDensity,
    int InfillPCellularMultiLineCount,
    double InfillPCellularAnchorLengthMM,
    double InfillPCellularAnchorMaximumLengthMM,
    InfillType InfillPCellularFillType,
    double InfillPCellularFillAngle,
    double InfillPCellularFillAngleStep, 
    int infillSTopLayerCount,
    int infillSBottomLayerCount
    );
