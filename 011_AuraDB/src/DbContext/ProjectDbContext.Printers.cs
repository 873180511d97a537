/*
 * Maps the Printer entity onto the Printers table for Entity Framework Core, as one part of the
 * partial ProjectDbContext. ConfigurePrinters gets the entity type builder and changes it in place
 * without returning anything, so its effect shows only once the model is built. Most settings come
 * in pairs: a base property marked required, then a matching property with the Over suffix that is
 * mapped without IsRequired. The key is a Guid stored as text.
 */
using Aura.Models.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace Aura.DB.DbContext;

public partial class ProjectDbContext : Microsoft.EntityFrameworkCore.DbContext {
	/// <summary>
	/// Each Property call brings the member into the model, and a chained IsRequired adds a NOT
	/// NULL constraint to its column. Public read/write properties left out here would still be
	/// mapped by EF Core conventions.
	/// </summary>
	private void ConfigurePrinters(EntityTypeBuilder<Printer> builder) {
		// HasKey makes Id the primary key, so the database rejects a second row with the same Id
		// on insert.
		builder.ToTable("Printers")
			.HasKey(printer => printer.Id);
		// The converter writes the Guid as a string and parses it back when reading, so the key
		// column holds text. Filters on Id are translated into comparisons of the converted
		// strings.
		builder.Property(printer => printer.Id)
			.IsRequired()
			.HasConversion<GuidToStringConverter>();
		// Type has no IsRequired, unlike Edition and Name below. Whether its column accepts NULL
		// therefore follows from its CLR type under EF Core conventions.
		builder.Property(printer => printer.Type);
		builder.Property(printer => printer.Edition)
			.IsRequired();
		builder.Property(printer => printer.Name)
			.IsRequired();
		// Each Over property comes right after its base property and is mapped with no options.
		// Its column is nullable whenever its CLR type can hold null.
		builder.Property(printer => printer.NameOver);
		builder.Property(printer => printer.TravelSpeedXY)
			.IsRequired();
		builder.Property(printer => printer.TravelSpeedXYOver);
		builder.Property(printer => printer.TravelSpeedZ)
			.IsRequired();
		builder.Property(printer => printer.TravelSpeedZOver);
		builder.Property(printer => printer.AreaSizeX)
			.IsRequired();
		builder.Property(printer => printer.AreaSizeXOver);
		builder.Property(printer => printer.AreaSizeY)
			.IsRequired();
		builder.Property(printer => printer.AreaSizeYOver);
		builder.Property(printer => printer.AreaSizeZ)
			.IsRequired();
		builder.Property(printer => printer.AreaSizeZOver);
		builder.Property(printer => printer.HomeXPosition)
			.IsRequired();
		builder.Property(printer => printer.HomeXPositionOver);
		builder.Property(printer => printer.HomeYPosition)
			.IsRequired();
		builder.Property(printer => printer.HomeYPositionOver);
		builder.Property(printer => printer.HomeZPosition)
			.IsRequired();
		builder.Property(printer => printer.HomeZPositionOver);
		builder.Property(printer => printer.HasHeatedChamber)
			.IsRequired();
		builder.Property(printer => printer.HasHeatedChamberOver);
		// The heated chamber settings are required even when HasHeatedChamber is false, so a row
		// always carries an index and a heat-up speed.
		builder.Property(printer => printer.HeatedChamberIndex)
			.IsRequired();
		builder.Property(printer => printer.HeatedChamberIndexOver);
		builder.Property(printer => printer.ChamberHeatupSpeed)
			.IsRequired();
		builder.Property(printer => printer.ChamberHeatupSpeedOver);
		builder.Property(printer => printer.HasHeatedTable)
			.IsRequired();
		builder.Property(printer => printer.HasHeatedTableOver);
		builder.Property(printer => printer.TableHeatupSpeed)
			.IsRequired();
		builder.Property(printer => printer.TableHeatupSpeedOver);
		builder.Property(printer => printer.AdditionalRetract)
			.IsRequired();
		builder.Property(printer => printer.AdditionalRetractOver);
		builder.Property(printer => printer.DoUnretractBeforeToolChange)
			.IsRequired();
		builder.Property(printer => printer.DoUnretractBeforeToolChangeOver);
		builder.Property(printer => printer.ZLiftOnToolchange)
			.IsRequired();
		builder.Property(printer => printer.ZLiftOnToolchangeOver);
		builder.Property(printer => printer.UseAccelerations)
			.IsRequired();
		builder.Property(printer => printer.UseAccelerationsOver);
		builder.Property(printer => printer.Inset0Acceleration)
			.IsRequired();
		builder.Property(printer => printer.Inset0AccelerationOver);
		builder.Property(printer => printer.RegularAcceleration)
			.IsRequired();
		builder.Property(printer => printer.RegularAccelerationOver);
		builder.Property(printer => printer.UseJerks)
			.IsRequired();
		builder.Property(printer => printer.UseJerksOver);
		builder.Property(printer => printer.Inset0Jerk)
			.IsRequired();
		builder.Property(printer => printer.Inset0JerkOver);
		builder.Property(printer => printer.RegularJerk)
			.IsRequired();
		builder.Property(printer => printer.RegularJerkOver);
		builder.Property(printer => printer.KinematicsType)
			.IsRequired();
		builder.Property(printer => printer.KinematicsTypeOver);
		builder.Property(printer => printer.BlocksBufferSize)
			.IsRequired();
		builder.Property(printer => printer.BlocksBufferSizeOver);
		builder.Property(printer => printer.DefaultAccelerationRetract)
			.IsRequired();
		builder.Property(printer => printer.DefaultAccelerationRetractOver);
		builder.Property(printer => printer.DefaultAccelerationX)
			.IsRequired();
		builder.Property(printer => printer.DefaultAccelerationXOver);
		builder.Property(printer => printer.DefaultAccelerationY)
			.IsRequired();
		builder.Property(printer => printer.DefaultAccelerationYOver);
		builder.Property(printer => printer.DefaultAccelerationZ)
			.IsRequired();
		builder.Property(printer => printer.DefaultAccelerationZOver);
		builder.Property(printer => printer.DefaultAccelerationE)
			.IsRequired();
		builder.Property(printer => printer.DefaultAccelerationEOver);
		builder.Property(printer => printer.DefaultJerkX)
			.IsRequired();
		builder.Property(printer => printer.DefaultJerkXOver);
		builder.Property(printer => printer.DefaultJerkY)
			.IsRequired();
		builder.Property(printer => printer.DefaultJerkYOver);
		builder.Property(printer => printer.DefaultJerkZ)
			.IsRequired();
		builder.Property(printer => printer.DefaultJerkZOver);
		builder.Property(printer => printer.DefaultJerkE)
			.IsRequired();
		builder.Property(printer => printer.DefaultJerkEOver);
		builder.Property(printer => printer.PostprocessorType)
			.IsRequired();
		builder.Property(printer => printer.PostprocessorTypeOver);
		builder.Property(printer => printer.UseRelativeExtrusionDistances)
			.IsRequired();
		builder.Property(printer => printer.UseRelativeExtrusionDistancesOver);
		// The NOT NULL constraint from IsRequired means that, for any nullable CLR type, a null
		// StartGCode or EndGCode fails when the row is saved rather than being stored.
		builder.Property(printer => printer.StartGCode)
			.IsRequired();
		builder.Property(printer => printer.StartGCodeOver);
		builder.Property(printer => printer.EndGCode)
			.IsRequired();
		builder.Property(printer => printer.EndGCodeOver);
		builder.Property(printer => printer.Description)
			.IsRequired();
		builder.Property(printer => printer.DescriptionOver);
		// IsBelmetoApproved and Version have no Over column mapped.
		builder.Property(printer => printer.IsBelmetoApproved)
			.IsRequired();
		// IsBelmetoApproved and Version are required, so every row stores both values.
		builder.Property(printer => printer.Version)
			.IsRequired();
		// Unlike Start and End G-code, the extruder-change scripts and their Over counterparts are
		// all optional. None of these four columns is forced to NOT NULL.
		builder.Property(printer => printer.GCodeBeforeExtruderChange);
		builder.Property(printer => printer.GCodeBeforeExtruderChangeOver);
		builder.Property(printer => printer.GCodeAfterExtruderChange);
		builder.Property(printer => printer.GCodeAfterExtruderChangeOver);
	}
}
