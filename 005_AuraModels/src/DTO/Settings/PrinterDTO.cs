/*
 * Holds one printer's settings as an immutable positional record: the owning company and optional
 * user, project and template ids, then build-area, travel, heating, retraction, acceleration,
 * jerk, kinematics, postprocessor and G-code values. Nearly every setting comes as a pair: a base
 * value and a same-named companion ending in Over. For value types the companion is nullable, so
 * null means it is not set. String companions are plain strings. Two instances compare equal when
 * all their values match, and with-expressions copy one while changing some of its values.
 */
using Aura2.Aura.Models.Enums;

namespace Aura.Models.DTO.Settings;

/// <summary>
/// The primary constructor takes every parameter by position, so callers must pass all of them in
/// exactly this order. The record creates a public init-only property and a Deconstruct slot for
/// each one. Nothing here checks that an Over value agrees with its base value or that a number
/// lies in a sensible range.
/// </summary>
public record PrinterDTO(Guid Id, Guid CompanyId, Guid? UserId, Guid? ProjectId, Guid? OriginalApTemplateId,
    string Name, string NameOver,
    int TravelSpeedXY, int? TravelSpeedXYOver,
    int TravelSpeedZ, int? TravelSpeedZOver,

    double AreaSizeX, double? AreaSizeXOver,
    double AreaSizeY, double? AreaSizeYOver,
    double AreaSizeZ, double? AreaSizeZOver,
    double HomeXPosition, double? HomeXPositionOver,
    double HomeYPosition, double? HomeYPositionOver,
    double HomeZPosition, double? HomeZPositionOver,

    bool HasHeatedChamber, bool? HasHeatedChamberOver,
    int HeatedChamberIndex, int? HeatedChamberIndexOver,
    double ChamberHeatupSpeed, double? ChamberHeatupSpeedOver,
    bool HasHeatedTable, bool? HasHeatedTableOver,
    double TableHeatupSpeed, double? TableHeatupSpeedOver,

    double AdditionalRetract, double? AdditionalRetractOver,
    bool DoUnretractBeforeToolChange, bool? DoUnretractBeforeToolChangeOver,
    double ZLiftOnToolChange, double? ZLiftOnToolChangeOver,

    bool UseAccelerations, bool? UseAccelerationsOver,
    int Inset0Acceleration, int? Inset0AccelerationOver,
    int OverhangSolidInfillAcceleration, int? OverhangSolidInfillAccelerationOver,
    int InsetXPAcceleration, int? InsetXPAccelerationOver,
    int SolidInfillAcceleration, int? SolidInfillAccelerationOver,
    int TopMostSolidInfillAcceleration, int? TopMostSolidInfillAccelerationOver,
    int TopIntermediateSolidInfillAcceleration, int? TopIntermediateSolidInfillAccelerationOver,
    int BottomIntermediateSolidInfillAcceleration, int? BottomIntermediateSolidInfillAccelerationOver,
    int BottomMostSolidInfillAcceleration, int? BottomMostSolidInfillAccelerationOver,
    int BridgeSolidInfillAcceleration, int? BridgeSolidInfillAccelerationOver,
    int BottomSolidInfillAcceleration, int? BottomSolidInfillAccelerationOver,
    int CellularInfillAcceleration, int? CellularInfillAccelerationOver,
    int InsetXFAcceleration, int? InsetXFAccelerationOver,
    int FiberInfillAcceleration, int? FiberInfillAccelerationOver,
    int WipeTowerAcceleration, int? WipeTowerAccelerationOver,
    int FiberPreparationAcceleration, int? FiberPreparationAccelerationOver,
    int SkirtAcceleration, int? SkirtAccelerationOver,
    int BrimAcceleration, int? BrimAccelerationOver,
    int SupportIslandAcceleration, int? SupportIslandAccelerationOver,
    int SupportIslandInterfaceAcceleration, int? SupportIslandInterfaceAccelerationOver,
    int RegularAcceleration, int? RegularAccelerationOver,

    bool UseJerks, bool? UseJerksOver,
    int Inset0Jerk, int? Inset0JerkOver,
    int RegularJerk, int? RegularJerkOver,

    KinematicsType KinematicsType, KinematicsType? KinematicsTypeOver,
    int BlocksBufferSize, int? BlocksBufferSizeOver,

    double DefaultAccelerationRetract, double? DefaultAccelerationRetractOver,
    double DefaultAccelerationX, double? DefaultAccelerationXOver,
    double DefaultAccelerationY, double? DefaultAccelerationYOver,
    double DefaultAccelerationZ, double? DefaultAccelerationZOver,
    double DefaultAccelerationE, double? DefaultAccelerationEOver,
    double DefaultJerkX, double? DefaultJerkXOver,
    double DefaultJerkY, double? DefaultJerkYOver,
    double DefaultJerkZ, double? DefaultJerkZOver,
    double DefaultJerkE, double? DefaultJerkEOver,

    PostprocessorType PostprocessorType, PostprocessorType? PostprocessorTypeOver,
    bool UseRelativeExtrusionDistances, bool? UseRelativeExtrusionDistancesOver,

    string StartGCode, string StartGCodeOver,
    string EndGCode, string EndGCodeOver,
    string Description, string DescriptionOver,
    string GCodeBeforeExtruderChange, string GCodeBeforeExtruderChangeOver,
    string GCodeAfterExtruderChange, string GCodeAfterExtruderChangeOver,
    
    bool IsBelmetoApproved, int Version, Edition Edition)
{
    // Type is not part of the primary constructor, so it is neither a constructor argument nor
    // part of Deconstruct. It stays 0 unless an object initializer sets it, as in new
    // PrinterDTO(...) { Type = 2 }. It still counts toward equality and is carried over by
    // with-expressions.
    public int Type { get; init; }
}
