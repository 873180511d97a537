/*
 * Maps the ExtruderC entity onto the ExtruderCs table with EF Core, as one part of
 * ProjectDbContext. Base settings are marked required, each paired with an Over property left
 * unconstrained, and every extruder is tied to exactly one Printer.
 */
using Aura.Models.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace Aura.DB.DbContext;

public partial class ProjectDbContext : Microsoft.EntityFrameworkCore.DbContext
{
    private void ConfigureExtruderCs(EntityTypeBuilder<ExtruderC> builder)
    {
        builder.ToTable("ExtruderCs")
            .HasKey(a => a.Id);
        // GuidToStringConverter stores the Guid key as text, so the column and any raw SQL against
        // it use the string form.
        builder.Property(a => a.Id)
            .IsRequired()
            .HasConversion<GuidToStringConverter>();
        builder.Property(a => a.Name)
            .IsRequired();
        // Over properties get no IsRequired, so EF infers their column nullability from their CLR
        // types.
        builder.Property(a => a.NameOver);
        builder.Property(a => a.OffsetX)
            .IsRequired();
        builder.Property(a => a.OffsetXOver);
        builder.Property(a => a.OffsetY)
            .IsRequired();
        builder.Property(a => a.OffsetYOver);
        builder.Property(a => a.OffsetZ)
            .IsRequired();
        builder.Property(a => a.OffsetZOver);
        builder.Property(a => a.CutDistance)
            .IsRequired();
        builder.Property(a => a.CutDistanceOver);
        builder.Property(a => a.FiberRestartLength)
            .IsRequired();
        builder.Property(a => a.FiberRestartLengthOver);
        builder.Property(a => a.HeatupSpeed)
            .IsRequired();
        builder.Property(a => a.HeatupSpeedOver);
        builder.Property(a => a.FanIndex)
            .IsRequired();
        builder.Property(a => a.FanIndexOver);
        builder.Property(a => a.FanIndex)
            .IsRequired();
        builder.Property(a => a.FanIndexOver);
        builder.Property(a => a.HasFan)
            .IsRequired();
        builder.Property(a => a.HasFanOver);
        builder.Property(a => a.CutCode)
            .IsRequired();
        builder.Property(a => a.CutCodeOver);
        builder.Property(a => a.NozzleContactRadius)
            .IsRequired();
        builder.Property(a => a.NozzleContactRadiusOver);
        builder.Property(a => a.NozzleContactRadiusExtended)
            .IsRequired();
        builder.Property(a => a.NozzleContactRadiusExtendedOver);
        // Unlike the other base settings, NozzleCDiameter is not forced to be required.
        builder.Property(a => a.NozzleCDiameter);
        builder.Property(a => a.NozzleCDiameterOver);

        // IsRequired makes PrinterId non-nullable, so an extruder cannot be saved without a
        // printer; EF defaults required relationships to cascade delete.
        builder.HasOne<Printer>()
            .WithMany(a => a.ExtruderCs)
            .HasForeignKey(a => a.PrinterId)
            .IsRequired();
    }
}
