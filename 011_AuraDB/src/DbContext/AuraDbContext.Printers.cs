/*
 * Maps the Printer entity onto a "Printers" table for Entity Framework Core, as one part of a
 * partial context class. ConfigurePrinters receives the entity builder and applies fluent rules in
 * sequence. It sets the key, stores the Guid key as text, and marks each base setting as required.
 * Each matching "Over" property is registered without IsRequired, so its nullability follows EF's
 * convention for its CLR type. The rules take effect only if the method is called on the Printer
 * builder while the model is being built, before the model is cached.
 */
using System;
using Aura.Models.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Design;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Aura.DB.DbContext;

public partial class AuraDbContext : Microsoft.EntityFrameworkCore.DbContext
{
    /// <summary>
    /// Changes here alter the database schema, so a matching migration is needed before existing
    /// databases agree with the model.
    /// </summary>
    private void ConfigurePrinters(EntityTypeBuilder<Printer> builder)
    {
        // The table name is fixed explicitly, so renaming the entity class or its DbSet property
        // does not rename the table.
        builder.ToTable("Printers");
        builder.HasKey(p => p.Id);
        // GuidToStringConverter writes the key as a string column, so key comparisons and ordering
        // in the database are textual rather than by Guid bytes. Queries filtering on Id still
        // pass Guid values, because EF converts them on the way in.
        builder.Property(p => p.Id)
            .IsRequired()
            .HasConversion<GuidToStringConverter>();
        builder.Property(p => p.Edition)
            .IsRequired();
        builder.Property(p => p.Name)
            .IsRequired();
        // No IsRequired here, so the column is nullable exactly when the property's CLR type
        // allows null, such as a string or a nullable value type. The same convention applies to
        // every later "Over" property.
        builder.Property(p => p.NameOver);
        // For a non-nullable value type such as a double, IsRequired changes nothing, because the
        // column is already NOT NULL. It matters only where the property type itself can hold
        // null.
        builder.Property(p => p.TravelSpeedXY)
            .IsRequired();
        builder.Property(p => p.TravelSpeedXYOver);
        builder.Property(p => p.TravelSpeedZ)
            .IsRequired();
        builder.Property(p => p.TravelSpeedZOver);
        builder.Property(p => p.AreaSizeX)
            .IsRequired();
        builder.Property(p => p.AreaSizeXOver);
        builder.Property(p => p.AreaSizeY)
            .IsRequired();
        builder.Property(p => p.AreaSizeYOver);
        builder.Property(p => p.AreaSizeZ)
            .IsRequired();
        builder.Property(p => p.AreaSizeZOver);
        builder.Property(p => p.HomeXPosition)
            .IsRequired();
        builder.Property(p => p.HomeXPositionOver);
        builder.Property(p => p.HomeYPosition)
            .IsRequired();
        builder.Property(p => p.HomeYPositionOver);
        builder.Property(p => p.HomeZPosition)
            .IsRequired();
        builder.Property(p => p.HomeZPositionOver);
        builder.Property(p => p.HasHeatedChamber)
            .IsRequired();
        builder.Property(p => p.HasHeatedChamberOver);
        builder.Property(p => p.HeatedChamberIndex)
            .IsRequired();
        builder.Property(p => p.HeatedChamberIndexOver);
        builder.Property(p => p.ChamberHeatupSpeed)
            .IsRequired();
        builder.Property(p => p.ChamberHeatupSpeedOver);
        builder.Property(p => p.HasHeatedTable)
            .IsRequired();
        builder.Property(p => p.HasHeatedTableOver);
        builder.Property(p => p.TableHeatupSpeed)
            .IsRequired();
        builder.Property(p => p.TableHeatupSpeedOver);
        builder.Property(p => p.AdditionalRetract)
            .IsRequired();
        builder.Property(p => p.AdditionalRetractOver);
        builder.Property(p => p.DoUnretractBeforeToolChange)
            .IsRequired();
        builder.Property(p => p.DoUnretractBeforeToolChangeOver);
        builder.Property(p => p.ZLiftOnToolchange)
            .IsRequired();
        builder.Property(p => p.ZLiftOnToolchangeOver);
        builder.Property(p => p.UseAccelerations)
            .IsRequired();
        builder.Property(p => p.UseAccelerationsOver);
        builder.Property(p => p.Inset0Acceleration)
            .IsRequired();
        builder.Property(p => p.Inset0AccelerationOver);
        builder.Property(p => p.RegularAcceleration)
            .IsRequired();
        builder.Property(p => p.RegularAccelerationOver);
        builder.Property(p => p.UseJerks)
            .IsRequired();
        builder.Property(p => p.UseJerksOver);
        builder.Property(p => p.Inset0Jerk)
            .IsRequired();
        builder.Property(p => p.Inset0JerkOver);
        builder.Property(p => p.RegularJerk)
            .IsRequired();
        builder.Property(p => p.RegularJerkOver);
        // If KinematicsType is an enum, EF's default mapping stores its underlying numeric value,
        // since no converter is set here, unlike the one on Id.
        builder.Property(p => p.KinematicsType)
            .IsRequired();
        builder.Property(p => p.KinematicsTypeOver);
        builder.Property(p => p.BlocksBufferSize)
            .IsRequired();
        builder.Property(p => p.BlocksBufferSizeOver);
        builder.Property(p => p.DefaultAccelerationRetract)
            .IsRequired();
        builder.Property(p => p.DefaultAccelerationRetractOver);
        builder.Property(p => p.DefaultAccelerationX)
            .IsRequired();
        builder.Property(p => p.DefaultAccelerationXOver);
        builder.Property(p => p.DefaultAccelerationY)
            .IsRequired();
        builder.Property(p => p.DefaultAccelerationYOver);
        builder.Property(p => p.DefaultAccelerationZ)
            .IsRequired();
        builder.Property(p => p.DefaultAccelerationZOver);
        builder.Property(p => p.DefaultAccelerationE)
            .IsRequired();
        builder.Property(p => p.DefaultAccelerationEOver);
        builder.Property(p => p.DefaultJerkX)
            .IsRequired();
        builder.Property(p => p.DefaultJerkXOver);
        builder.Property(p => p.DefaultJerkY)
            .IsRequired();
        builder.Property(p => p.DefaultJerkYOver);
        builder.Property(p => p.DefaultJerkZ)
            .IsRequired();
        builder.Property(p => p.DefaultJerkZOver);
        builder.Property(p => p.DefaultJerkE)
            .IsRequired();
        builder.Property(p => p.DefaultJerkEOver);
        builder.Property(p => p.PostprocessorType)
            .IsRequired();
        builder.Property(p => p.PostprocessorTypeOver);
        builder.Property(p => p.UseRelativeExtrusionDistances)
            .IsRequired();
        builder.Property(p => p.UseRelativeExtrusionDistancesOver);
        // Required makes the column NOT NULL, so saving a null string is rejected by the database.
        // An empty string is still accepted, because nothing here sets a minimum length.
        builder.Property(p => p.StartGCode)
            .IsRequired();
        builder.Property(p => p.StartGCodeOver);
        builder.Property(p => p.EndGCode)
            .IsRequired();
        builder.Property(p => p.EndGCodeOver);
        builder.Property(p => p.Description)
            .IsRequired();
        builder.Property(p => p.DescriptionOver);
        // Unlike the settings above, this property and Version have no "Over" companion mapped.
        builder.Property(p => p.IsBelmetoApproved)
            .IsRequired();
        // Version is only marked required. Nothing here makes it a concurrency token, so EF does
        // not compare it during updates.
        builder.Property(p => p.Version)
            .IsRequired();
    }
}
