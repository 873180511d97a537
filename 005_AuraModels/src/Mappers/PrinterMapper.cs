/*
 * Converts printer settings in both directions between the stored Printer record and the
 * PrinterDTO transfer object. Each setting travels with its paired "Over" value, and every value
 * is passed positionally to the constructor of the other type. Going to the DTO, the mapper
 * supplies three Guid.Empty values and a null that Printer does not have, and moves
 * IsBelmetoApproved, Version and Edition to the end of the list. Going back, those filler slots
 * are not read. In both directions Type is copied after construction through an object
 * initializer.
 */
using System;
using Aura.Models.Entities;
using Aura.Models.DTO.Settings;

namespace Aura.Models.Mappers
{
    /// <summary>
    /// Both Map overloads are virtual and there is a protected parameterless constructor, so a
    /// derived class can be created and can replace either conversion on its own while keeping the
    /// other.
    /// </summary>
    public class PrinterMapper
    {
        /// <summary>
        /// These three readonly fields are assigned only in the public constructor. When an
        /// instance is built through the protected constructor, all three stay null.
        /// </summary>
        private readonly SlotMapper _slotMapper;
        private readonly ExtruderPMapper _extruderPMapper;
        private readonly ExtruderCMapper _extruderCMapper;

        /// <summary>
        /// The body is empty and only derived classes can call it, so an instance made this way
        /// holds null in all three mapper fields.
        /// </summary>
        protected PrinterMapper() { }

        /// <summary>
        /// The arguments are stored exactly as given, with no null check, so a null passed in stays
        /// null in the matching field.
        /// </summary>
        public PrinterMapper(SlotMapper slotMapper, ExtruderPMapper extruderPMapper, ExtruderCMapper extruderCMapper)
        {
            _slotMapper = slotMapper;
            _extruderPMapper = extruderPMapper;
            _extruderCMapper = extruderCMapper;
        }

        /// <summary>
        /// Builds the DTO entirely from values read off the Printer. A null printer throws
        /// NullReferenceException at the first property read (printer.Id), before any object is
        /// created. The DTO always comes back with Guid.Empty in its second, third and fourth
        /// constructor arguments and null in its fifth, whatever the printer holds, so a caller
        /// that needs real values there must set them on the result.
        /// </summary>
        public virtual PrinterDTO Map(Printer printer)
        {
            // Every argument is positional, so each must sit at the same index as its PrinterDTO
            // constructor parameter. If two neighbouring values of the same type are swapped, for
            // example TravelSpeedZ and AreaSizeX, the code still compiles and each number silently
            // lands in the other setting. Each value is followed directly by its "Over" partner,
            // and that pairing must be kept when a setting is added. On the Printer side the
            // property is spelled ZLiftOnToolchange; on the DTO side it is ZLiftOnToolChange.
            return new PrinterDTO(
                printer.Id,
                Guid.Empty,
                Guid.Empty,
                Guid.Empty,
                null,
                printer.Name,
                printer.NameOver,
                printer.TravelSpeedXY,
                printer.TravelSpeedXYOver,
                printer.TravelSpeedZ,
                printer.TravelSpeedZOver,
                printer.AreaSizeX,
                printer.AreaSizeXOver,
                printer.AreaSizeY,
                printer.AreaSizeYOver,
                printer.AreaSizeZ,
                printer.AreaSizeZOver,
                printer.HomeXPosition,
                printer.HomeXPositionOver,
                printer.HomeYPosition,
                printer.HomeYPositionOver,
                printer.HomeZPosition,
                printer.HomeZPositionOver,
                printer.HasHeatedChamber,
                printer.HasHeatedChamberOver,
                printer.HeatedChamberIndex,
                printer.HeatedChamberIndexOver,
                printer.ChamberHeatupSpeed,
                printer.ChamberHeatupSpeedOver,
                printer.HasHeatedTable,
                printer.HasHeatedTableOver,
                printer.TableHeatupSpeed,
                printer.TableHeatupSpeedOver,
                printer.AdditionalRetract,
                printer.AdditionalRetractOver,
                printer.DoUnretractBeforeToolChange,
                printer.DoUnretractBeforeToolChangeOver,
                printer.ZLiftOnToolchange,
                printer.ZLiftOnToolchangeOver,
                printer.UseAccelerations,
                printer.UseAccelerationsOver,
                printer.Inset0Acceleration,
                printer.Inset0AccelerationOver,
                printer.OverhangSolidInfillAcceleration,
                printer.OverhangSolidInfillAccelerationOver,
                printer.InsetXPAcceleration,
                printer.InsetXPAccelerationOver,
                printer.SolidInfillAcceleration,
                printer.SolidInfillAccelerationOver,
                printer.TopMostSolidInfillAcceleration,
                printer.TopMostSolidInfillAccelerationOver,
                printer.TopIntermediateSolidInfillAcceleration,
                printer.TopIntermediateSolidInfillAccelerationOver,
                printer.BottomIntermediateSolidInfillAcceleration,
                printer.BottomIntermediateSolidInfillAccelerationOver,
                printer.BottomMostSolidInfillAcceleration,
                printer.BottomMostSolidInfillAccelerationOver,
                printer.BridgeSolidInfillAcceleration,
                printer.BridgeSolidInfillAccelerationOver,
                printer.BottomSolidInfillAcceleration,
                printer.BottomSolidInfillAccelerationOver,
                printer.CellularInfillAcceleration,
                printer.CellularInfillAccelerationOver,
                printer.InsetXFAcceleration,
                printer.InsetXFAccelerationOver,
                printer.FiberInfillAcceleration,
                printer.FiberInfillAccelerationOver,
                printer.WipeTowerAcceleration,
                printer.WipeTowerAccelerationOver,
                printer.FiberPreparationAcceleration,
                printer.FiberPreparationAccelerationOver,
                printer.SkirtAcceleration,
                printer.SkirtAccelerationOver,
                printer.BrimAcceleration,
                printer.BrimAccelerationOver,
                printer.SupportIslandAcceleration,
                printer.SupportIslandAccelerationOver,
                printer.SupportIslandInterfaceAcceleration,
                printer.SupportIslandInterfaceAccelerationOver,
                printer.RegularAcceleration,
                printer.RegularAccelerationOver,
                printer.UseJerks,
                printer.UseJerksOver,
                printer.Inset0Jerk,
                printer.Inset0JerkOver,
                printer.RegularJerk,
                printer.RegularJerkOver,
                printer.KinematicsType,
                printer.KinematicsTypeOver,
                printer.BlocksBufferSize,
                printer.BlocksBufferSizeOver,
                printer.DefaultAccelerationRetract,
                printer.DefaultAccelerationRetractOver,
                printer.DefaultAccelerationX,
                printer.DefaultAccelerationXOver,
                printer.DefaultAccelerationY,
                printer.DefaultAccelerationYOver,
                printer.DefaultAccelerationZ,
                printer.DefaultAccelerationZOver,
                printer.DefaultAccelerationE,
                printer.DefaultAccelerationEOver,
                printer.DefaultJerkX,
                printer.DefaultJerkXOver,
                printer.DefaultJerkY,
                printer.DefaultJerkYOver,
                printer.DefaultJerkZ,
                printer.DefaultJerkZOver,
                printer.DefaultJerkE,
                printer.DefaultJerkEOver,
                printer.PostprocessorType,
                printer.PostprocessorTypeOver,
                printer.UseRelativeExtrusionDistances,
                printer.UseRelativeExtrusionDistancesOver,
                printer.StartGCode,
                printer.StartGCodeOver,
                printer.EndGCode,
                printer.EndGCodeOver,
                printer.Description,
                printer.DescriptionOver,
                printer.GCodeBeforeExtruderChange,
                printer.GCodeBeforeExtruderChangeOver,
                printer.GCodeAfterExtruderChange,
                printer.GCodeAfterExtruderChangeOver,
                printer.IsBelmetoApproved,
                printer.Version,
                printer.Edition)
            {
                // Type is set in an object initializer, so the assignment runs after the
                // PrinterDTO constructor has finished and replaces whatever the constructor left
                // in that property.
                Type = printer.Type
            };
        }

        /// <summary>
        /// Builds a stored record from a transfer object. The Printer constructor takes Id,
        /// Edition, IsBelmetoApproved and Version first, while the PrinterDTO constructor takes
        /// them last, so the two lists cannot be copied over each other unchanged.
        /// </summary>
        public virtual Printer Map(PrinterDTO dto)
        {
            // A null dto throws NullReferenceException at dto.Id, before the Printer is built. The
            // Printer constructor gets no arguments for the slots that Map(Printer) fills with
            // Guid.Empty and null. A Printer → DTO → Printer round trip therefore keeps Id, the
            // four leading values and every setting pair, but drops anything a caller wrote into
            // those DTO slots. All arguments are positional, so this list must follow the Printer
            // constructor's parameter order exactly. Adding a setting means inserting its value
            // and its "Over" value at matching indexes here and in the other overload.
            return new Printer(
                dto.Id,
                dto.Edition,
                dto.IsBelmetoApproved,
                dto.Version,
                dto.Name,
                dto.NameOver,
                dto.TravelSpeedXY,
                dto.TravelSpeedXYOver,
                dto.TravelSpeedZ,
                dto.TravelSpeedZOver,
                dto.AreaSizeX,
                dto.AreaSizeXOver,
                dto.AreaSizeY,
                dto.AreaSizeYOver,
                dto.AreaSizeZ,
                dto.AreaSizeZOver,
                dto.HomeXPosition,
                dto.HomeXPositionOver,
                dto.HomeYPosition,
                dto.HomeYPositionOver,
                dto.HomeZPosition,
                dto.HomeZPositionOver,
                dto.HasHeatedChamber,
                dto.HasHeatedChamberOver,
                dto.HeatedChamberIndex,
                dto.HeatedChamberIndexOver,
                dto.ChamberHeatupSpeed,
                dto.ChamberHeatupSpeedOver,
                dto.HasHeatedTable,
                dto.HasHeatedTableOver,
                dto.TableHeatupSpeed,
                dto.TableHeatupSpeedOver,
                dto.AdditionalRetract,
                dto.AdditionalRetractOver,
                dto.DoUnretractBeforeToolChange,
                dto.DoUnretractBeforeToolChangeOver,
                dto.ZLiftOnToolChange,
                dto.ZLiftOnToolChangeOver,
                dto.UseAccelerations,
                dto.UseAccelerationsOver,
                dto.Inset0Acceleration,
                dto.Inset0AccelerationOver,
                dto.OverhangSolidInfillAcceleration,
                dto.OverhangSolidInfillAccelerationOver,
                dto.InsetXPAcceleration,
                dto.InsetXPAccelerationOver,
                dto.SolidInfillAcceleration,
                dto.SolidInfillAccelerationOver,
                dto.TopMostSolidInfillAcceleration,
                dto.TopMostSolidInfillAccelerationOver,
                dto.TopIntermediateSolidInfillAcceleration,
                dto.TopIntermediateSolidInfillAccelerationOver,
                dto.BottomIntermediateSolidInfillAcceleration,
                dto.BottomIntermediateSolidInfillAccelerationOver,
                dto.BottomMostSolidInfillAcceleration,
                dto.BottomMostSolidInfillAccelerationOver,
                dto.BridgeSolidInfillAcceleration,
                dto.BridgeSolidInfillAccelerationOver,
                dto.BottomSolidInfillAcceleration,
                dto.BottomSolidInfillAccelerationOver,
                dto.CellularInfillAcceleration,
                dto.CellularInfillAccelerationOver,
                dto.InsetXFAcceleration,
                dto.InsetXFAccelerationOver,
                dto.FiberInfillAcceleration,
                dto.FiberInfillAccelerationOver,
                dto.WipeTowerAcceleration,
                dto.WipeTowerAccelerationOver,
                dto.FiberPreparationAcceleration,
                dto.FiberPreparationAccelerationOver,
                dto.SkirtAcceleration,
                dto.SkirtAccelerationOver,
                dto.BrimAcceleration,
                dto.BrimAccelerationOver,
                dto.SupportIslandAcceleration,
                dto.SupportIslandAccelerationOver,
                dto.SupportIslandInterfaceAcceleration,
                dto.SupportIslandInterfaceAccelerationOver,
                dto.RegularAcceleration,
                dto.RegularAccelerationOver,
                dto.UseJerks,
                dto.UseJerksOver,
                dto.Inset0Jerk,
                dto.Inset0JerkOver,
                dto.RegularJerk,
                dto.RegularJerkOver,
                dto.KinematicsType,
                dto.KinematicsTypeOver,
                dto.BlocksBufferSize,
                dto.BlocksBufferSizeOver,
                dto.DefaultAccelerationRetract,
                dto.DefaultAccelerationRetractOver,
                dto.DefaultAccelerationX,
                dto.DefaultAccelerationXOver,
                dto.DefaultAccelerationY,
                dto.DefaultAccelerationYOver,
                dto.DefaultAccelerationZ,
                dto.DefaultAccelerationZOver,
                dto.DefaultAccelerationE,
                dto.DefaultAccelerationEOver,
                dto.DefaultJerkX,
                dto.DefaultJerkXOver,
                dto.DefaultJerkY,
                dto.DefaultJerkYOver,
                dto.DefaultJerkZ,
                dto.DefaultJerkZOver,
                dto.DefaultJerkE,
                dto.DefaultJerkEOver,
                dto.PostprocessorType,
                dto.PostprocessorTypeOver,
                dto.UseRelativeExtrusionDistances,
                dto.UseRelativeExtrusionDistancesOver,
                dto.StartGCode,
                dto.StartGCodeOver,
                dto.EndGCode,
                dto.EndGCodeOver,
                dto.Description,
                dto.DescriptionOver,
                dto.GCodeBeforeExtruderChange,
                dto.GCodeBeforeExtruderChangeOver,
                dto.GCodeAfterExtruderChange,
                dto.GCodeAfterExtruderChangeOver)
            {
                // As in the other direction, Type is assigned after the Printer constructor
                // returns, so this value wins over anything the constructor itself set for Type.
                Type = dto.Type
            };
        }
    }
}
