/*
 * Converts printer settings in both directions between the PrinterProperties domain entity and the
 * PrinterDTO transfer object. Each setting is copied alongside its ...Over companion value. Each
 * direction is a single constructor call with no state shared between calls. Neither method checks
 * its argument, so a null input throws NullReferenceException on the first property read. The two
 * constructors take their arguments in different orders, so a new setting must be added at the
 * matching position in both calls.
 */
using Aura.Models.DTO.Settings;
using Aura.Monolith.Domain.Entities;

namespace Aura.Monolith.Domain.Mappers;

/// <summary>
/// Both Map overloads are virtual and a protected parameterless constructor exists, so a derived
/// class can replace either conversion. Beyond the three readonly fields set at construction, the
/// class keeps no state, so one instance can serve any number of Map calls.
/// </summary>
public class PrinterPropertiesMapper
{
    /// <summary>
    /// Only a derived class can call this, and it leaves all three readonly fields null because
    /// nothing else assigns them.
    /// </summary>
    protected PrinterPropertiesMapper() { }

    /// <summary>
    /// Stores the three mappers exactly as given. Nulls are not rejected here and would only
    /// surface when a field is dereferenced.
    /// </summary>
    public PrinterPropertiesMapper(SlotMapper slotMapper, ExtruderPMapper extruderPMapper,
        ExtruderCMapper extruderCMapper)
    {
        _slotMapper = slotMapper;
        _extruderPMapper = extruderPMapper;
        _extruderCMapper = extruderCMapper;
    }

    /// <summary>
    /// Readonly, so it is fixed once the constructor finishes and cannot be swapped later. The same
    /// holds for the two extruder mapper fields below.
    /// </summary>
    private readonly SlotMapper _slotMapper;

    private readonly ExtruderPMapper _extruderPMapper;

    private readonly ExtruderCMapper _extruderCMapper;

    /// <summary>
    /// Builds the DTO from the entity in one constructor call with positional arguments, so their
    /// order must match the PrinterDTO constructor parameter by parameter. Values pass through
    /// unchanged, with no conversion, validation or defaulting. Many neighbouring arguments share a
    /// type, such as a setting and its Over flag, or two accelerations in a row. Swapping two of
    /// them still compiles but quietly stores each value in the other's field.
    /// </summary>
    public virtual PrinterDTO Map(PrinterProperties printerProperties)
    {
        // The order runs Id, CompanyId, UserId, ProjectId and OriginalApTemplateId first, then
        // each setting with its Over value, and last IsBelmetoApproved, Version and Edition, which
        // have no Over companion. The entity spells ZLiftOnToolchange with a lower-case c, while
        // the reverse method reads the DTO's ZLiftOnToolChange.
        return new PrinterDTO(printerProperties.Id, printerProperties.CompanyId, printerProperties.UserId,
            printerProperties.ProjectId, printerProperties.OriginalApTemplateId, printerProperties.Name, printerProperties.NameOver,
            printerProperties.TravelSpeedXY, printerProperties.TravelSpeedXYOver, printerProperties.TravelSpeedZ,
            printerProperties.TravelSpeedZOver,
            printerProperties.AreaSizeX, printerProperties.AreaSizeXOver, printerProperties.AreaSizeY,
            printerProperties.AreaSizeYOver, printerProperties.AreaSizeZ, printerProperties.AreaSizeZOver,
            printerProperties.HomeXPosition, printerProperties.HomeXPositionOver, printerProperties.HomeYPosition,
            printerProperties.HomeYPositionOver, printerProperties.HomeZPosition, printerProperties.HomeZPositionOver,
            printerProperties.HasHeatedChamber, printerProperties.HasHeatedChamberOver,
            printerProperties.HeatedChamberIndex, printerProperties.HeatedChamberIndexOver,
            printerProperties.ChamberHeatupSpeed, printerProperties.ChamberHeatupSpeedOver,
            printerProperties.HasHeatedTable, printerProperties.HasHeatedTableOver, printerProperties.TableHeatupSpeed,
            printerProperties.TableHeatupSpeedOver, printerProperties.AdditionalRetract,
            printerProperties.AdditionalRetractOver, printerProperties.DoUnretractBeforeToolChange,
            printerProperties.DoUnretractBeforeToolChangeOver, printerProperties.ZLiftOnToolchange,
            printerProperties.ZLiftOnToolchangeOver, printerProperties.UseAccelerations,
            printerProperties.UseAccelerationsOver, printerProperties.Inset0Acceleration,
            printerProperties.Inset0AccelerationOver, printerProperties.OverhangSolidInfillAcceleration,
            printerProperties.OverhangSolidInfillAccelerationOver, printerProperties.InsetXPAcceleration,
            printerProperties.InsetXPAccelerationOver, printerProperties.SolidInfillAcceleration,
            printerProperties.SolidInfillAccelerationOver, printerProperties.TopMostSolidInfillAcceleration,
            printerProperties.TopMostSolidInfillAccelerationOver, printerProperties.TopIntermediateSolidInfillAcceleration,
            printerProperties.TopIntermediateSolidInfillAccelerationOver,
            printerProperties.BottomIntermediateSolidInfillAcceleration,
            printerProperties.BottomIntermediateSolidInfillAccelerationOver,
            printerProperties.BottomMostSolidInfillAcceleration,
            printerProperties.BottomMostSolidInfillAccelerationOver, printerProperties.BridgeSolidInfillAcceleration,
            printerProperties.BridgeSolidInfillAccelerationOver, printerProperties.BottomSolidInfillAcceleration,
            printerProperties.BottomSolidInfillAccelerationOver, printerProperties.CellularInfillAcceleration,
            printerProperties.CellularInfillAccelerationOver, printerProperties.InsetXFAcceleration,
            printerProperties.InsetXFAccelerationOver, printerProperties.FiberInfillAcceleration,
            printerProperties.FiberInfillAccelerationOver, printerProperties.WipeTowerAcceleration,
            printerProperties.WipeTowerAccelerationOver, printerProperties.FiberPreparationAcceleration,
            printerProperties.FiberPreparationAccelerationOver, printerProperties.SkirtAcceleration,
            printerProperties.SkirtAccelerationOver, printerProperties.BrimAcceleration,
            printerProperties.BrimAccelerationOver, printerProperties.SupportIslandAcceleration,
            printerProperties.SupportIslandAccelerationOver, printerProperties.SupportIslandInterfaceAcceleration,
            printerProperties.SupportIslandInterfaceAccelerationOver, printerProperties.RegularAcceleration,
            printerProperties.RegularAccelerationOver, printerProperties.UseJerks, printerProperties.UseJerksOver,
            printerProperties.Inset0Jerk, printerProperties.Inset0JerkOver, printerProperties.RegularJerk,
            printerProperties.RegularJerkOver, printerProperties.KinematicsType, printerProperties.KinematicsTypeOver,
            printerProperties.BlocksBufferSize, printerProperties.BlocksBufferSizeOver,
            printerProperties.DefaultAccelerationRetract, printerProperties.DefaultAccelerationRetractOver,
            printerProperties.DefaultAccelerationX, printerProperties.DefaultAccelerationXOver,
            printerProperties.DefaultAccelerationY, printerProperties.DefaultAccelerationYOver,
            printerProperties.DefaultAccelerationZ, printerProperties.DefaultAccelerationZOver,
            printerProperties.DefaultAccelerationE, printerProperties.DefaultAccelerationEOver,
            printerProperties.DefaultJerkX, printerProperties.DefaultJerkXOver, printerProperties.DefaultJerkY,
            printerProperties.DefaultJerkYOver, printerProperties.DefaultJerkZ, printerProperties.DefaultJerkZOver,
            printerProperties.DefaultJerkE, printerProperties.DefaultJerkEOver, printerProperties.PostprocessorType,
            printerProperties.PostprocessorTypeOver,
            printerProperties.UseRelativeExtrusionDistances, printerProperties.UseRelativeExtrusionDistancesOver,
            printerProperties.StartGCode, printerProperties.StartGCodeOver, printerProperties.EndGCode,
            printerProperties.EndGCodeOver, printerProperties.Description, printerProperties.DescriptionOver,
            printerProperties.GCodeBeforeExtruderChange, printerProperties.GCodeBeforeExtruderChangeOver,
            printerProperties.GCodeAfterExtruderChange, printerProperties.GCodeAfterExtruderChangeOver,
            printerProperties.IsBelmetoApproved, printerProperties.Version, printerProperties.Edition)
        {
            // Type is not a PrinterDTO constructor argument, so the object initializer sets it
            // after construction. The reverse Map does not read dto.Type, so in this class the
            // value flows only from entity to DTO.
            Type = printerProperties.Type,
        };
    }

    /// <summary>
    /// Rebuilds an entity from a DTO. Id, CompanyId, UserId and ProjectId are copied as given, so
    /// the result keeps the DTO's identity instead of receiving a new one. Apart from the last
    /// three arguments, every value comes straight from the matching DTO property without checks.
    /// </summary>
    public virtual PrinterProperties Map(PrinterDTO dto)
    {
        // The last three arguments are positional, so C# requires every named argument before them
        // to sit at its declared parameter position. The named list must therefore follow the
        // PrinterProperties constructor order exactly (id, companyId, userId, projectId, edition,
        // isBelmetoApproved, version, name, and so on), which differs from the PrinterDTO order
        // above. The trailing arguments are default(PrinterPropertiesSourceType), the enum value
        // 0, then null, then the DTO's OriginalApTemplateId.
        return new PrinterProperties(
            id: dto.Id,
            companyId: dto.CompanyId,
            userId: dto.UserId,
            projectId: dto.ProjectId,
            edition: dto.Edition,
            isBelmetoApproved: dto.IsBelmetoApproved,
            version: dto.Version,
            name: dto.Name,
            nameOver: dto.NameOver,
            travelSpeedXY: dto.TravelSpeedXY,
            travelSpeedXYOver: dto.TravelSpeedXYOver,
            travelSpeedZ: dto.TravelSpeedZ,
            travelSpeedZOver: dto.TravelSpeedZOver,
            areaSizeX: dto.AreaSizeX,
            areaSizeXOver: dto.AreaSizeXOver,
            areaSizeY: dto.AreaSizeY,
            areaSizeYOver: dto.AreaSizeYOver,
            areaSizeZ: dto.AreaSizeZ,
            areaSizeZOver: dto.AreaSizeZOver,
            homeXPosition: dto.HomeXPosition,
            homeXPositionOver: dto.HomeXPositionOver,
            homeYPosition: dto.HomeYPosition,
            homeYPositionOver: dto.HomeYPositionOver,
            homeZPosition: dto.HomeZPosition,
            homeZPositionOver: dto.HomeZPositionOver,
            hasHeatedChamber: dto.HasHeatedChamber,
            hasHeatedChamberOver: dto.HasHeatedChamberOver,
            heatedChamberIndex: dto.HeatedChamberIndex,
            heatedChamberIndexOver: dto.HeatedChamberIndexOver,
            chamberHeatupSpeed: dto.ChamberHeatupSpeed,
            chamberHeatupSpeedOver: dto.ChamberHeatupSpeedOver,
            hasHeatedTable: dto.HasHeatedTable,
            hasHeatedTableOver: dto.HasHeatedTableOver,
            tableHeatupSpeed: dto.TableHeatupSpeed,
            tableHeatupSpeedOver: dto.TableHeatupSpeedOver,
            additionalRetract: dto.AdditionalRetract,
            additionalRetractOver: dto.AdditionalRetractOver,
            doUnretractBeforeToolChange: dto.DoUnretractBeforeToolChange,
            doUnretractBeforeToolChangeOver: dto.DoUnretractBeforeToolChangeOver,
            zLiftOnToolchange: dto.ZLiftOnToolChange,
            zLiftOnToolchangeOver: dto.ZLiftOnToolChangeOver,
            useAccelerations: dto.UseAccelerations,
            useAccelerationsOver: dto.UseAccelerationsOver,
            inset0Acceleration: dto.Inset0Acceleration,
            inset0AccelerationOver: dto.Inset0AccelerationOver,
            overhangSolidInfillAcceleration: dto.OverhangSolidInfillAcceleration,
            overhangSolidInfillAccelerationOver: dto.OverhangSolidInfillAccelerationOver,
            insetXPAcceleration: dto.InsetXPAcceleration,
            insetXPAccelerationOver: dto.InsetXPAccelerationOver,
            solidInfillAcceleration: dto.SolidInfillAcceleration,
            solidInfillAccelerationOver: dto.SolidInfillAccelerationOver,
            topMostSolidInfillAcceleration: dto.TopMostSolidInfillAcceleration,
            topMostSolidInfillAccelerationOver: dto.TopMostSolidInfillAccelerationOver,
            topIntermediateSolidInfillAcceleration: dto.TopIntermediateSolidInfillAcceleration,
            topIntermediateSolidInfillAccelerationOver: dto.TopIntermediateSolidInfillAccelerationOver,
            bottomIntermediateSolidInfillAcceleration: dto.BottomIntermediateSolidInfillAcceleration,
            bottomIntermediateSolidInfillAccelerationOver: dto.BottomIntermediateSolidInfillAccelerationOver,
            bottomMostSolidInfillAcceleration: dto.BottomMostSolidInfillAcceleration,
            bottomMostSolidInfillAccelerationOver: dto.BottomMostSolidInfillAccelerationOver,
            bridgeSolidInfillAcceleration: dto.BridgeSolidInfillAcceleration,
            bridgeSolidInfillAccelerationOver: dto.BridgeSolidInfillAccelerationOver,
            bottomSolidInfillAcceleration: dto.BottomSolidInfillAcceleration,
            bottomSolidInfillAccelerationOver: dto.BottomSolidInfillAccelerationOver,
            cellularInfillAcceleration: dto.CellularInfillAcceleration,
            cellularInfillAccelerationOver: dto.CellularInfillAccelerationOver,
            insetXFAcceleration: dto.InsetXFAcceleration,
            insetXFAccelerationOver: dto.InsetXFAccelerationOver,
            fiberInfillAcceleration: dto.FiberInfillAcceleration,
            fiberInfillAccelerationOver: dto.FiberInfillAccelerationOver,
            wipeTowerAcceleration: dto.WipeTowerAcceleration,
            wipeTowerAccelerationOver: dto.WipeTowerAccelerationOver,
            fiberPreparationAcceleration: dto.FiberPreparationAcceleration,
            fiberPreparationAccelerationOver: dto.FiberPreparationAccelerationOver,
            skirtAcceleration: dto.SkirtAcceleration,
            skirtAccelerationOver: dto.SkirtAccelerationOver,
            brimAcceleration: dto.BrimAcceleration,
            brimAccelerationOver: dto.BrimAccelerationOver,
            supportIslandAcceleration: dto.SupportIslandAcceleration,
            supportIslandAccelerationOver: dto.SupportIslandAccelerationOver,
            supportIslandInterfaceAcceleration: dto.SupportIslandInterfaceAcceleration,
            supportIslandInterfaceAccelerationOver: dto.SupportIslandInterfaceAccelerationOver,
            regularAcceleration: dto.RegularAcceleration,
            regularAccelerationOver: dto.RegularAccelerationOver,
            useJerks: dto.UseJerks,
            useJerksOver: dto.UseJerksOver,
            inset0Jerk: dto.Inset0Jerk,
            inset0JerkOver: dto.Inset0JerkOver,
            regularJerk: dto.RegularJerk,
            regularJerkOver: dto.RegularJerkOver,
            kinematicsType: dto.KinematicsType,
            kinematicsTypeOver: dto.KinematicsTypeOver,
            blocksBufferSize: dto.BlocksBufferSize,
            blocksBufferSizeOver: dto.BlocksBufferSizeOver,
            defaultAccelerationRetract: dto.DefaultAccelerationRetract,
            defaultAccelerationRetractOver: dto.DefaultAccelerationRetractOver,
            defaultAccelerationX: dto.DefaultAccelerationX,
            defaultAccelerationXOver: dto.DefaultAccelerationXOver,
            defaultAccelerationY: dto.DefaultAccelerationY,
            defaultAccelerationYOver: dto.DefaultAccelerationYOver,
            defaultAccelerationZ: dto.DefaultAccelerationZ,
            defaultAccelerationZOver: dto.DefaultAccelerationZOver,
            defaultAccelerationE: dto.DefaultAccelerationE,
            defaultAccelerationEOver: dto.DefaultAccelerationEOver,
            defaultJerkX: dto.DefaultJerkX,
            defaultJerkXOver: dto.DefaultJerkXOver,
            defaultJerkY: dto.DefaultJerkY,
            defaultJerkYOver: dto.DefaultJerkYOver,
            defaultJerkZ: dto.DefaultJerkZ,
            defaultJerkZOver: dto.DefaultJerkZOver,
            defaultJerkE: dto.DefaultJerkE,
            defaultJerkEOver: dto.DefaultJerkEOver,
            postprocessorType: dto.PostprocessorType,
            postprocessorTypeOver: dto.PostprocessorTypeOver,
            useRelativeExtrusionDistances: dto.UseRelativeExtrusionDistances,
            useRelativeExtrusionDistancesOver: dto.UseRelativeExtrusionDistancesOver,
            startGCode: dto.StartGCode,
            startGCodeOver: dto.StartGCodeOver,
            endGCode: dto.EndGCode,
            endGCodeOver: dto.EndGCodeOver,
            description: dto.Description,
            descriptionOver: dto.DescriptionOver,
            gCodeBeforeExtruderChange: dto.GCodeBeforeExtruderChange,
            gCodeBeforeExtruderChangeOver: dto.GCodeBeforeExtruderChangeOver,
            gCodeAfterExtruderChange: dto.GCodeAfterExtruderChange,
            gCodeAfterExtruderChangeOver: dto.GCodeAfterExtruderChangeOver,
            default(PrinterProperties.PrinterPropertiesSourceType),
            null,
            dto.OriginalApTemplateId);
    }
}
