/*
 * Maps the ExtruderP entity to the ExtruderPs table for EF Core, with Id as key, required base
 * columns each paired with an optional ...Over column, and a required link to Printer.
 */
using System.Runtime.CompilerServices;
using Aura.Models.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.Data.Sqlite;


namespace Aura.DB.DbContext;

public partial class ProjectDbContext : Microsoft.EntityFrameworkCore.DbContext
{
    private void ConfigureExtruderPs(EntityTypeBuilder<ExtruderP> builder)
    {
        builder.ToTable("ExtruderPs");
        builder.HasKey(a => a.Id);

        builder.Property(a => a.Id).IsRequired();

        builder.Property(a => a.Name).IsRequired();
        // No IsRequired here, so each ...Over column's nullability follows its CLR type by
        // convention.
        builder.Property(a => a.NameOver);
        builder.Property(a => a.OffsetX).IsRequired();
        builder.Property(a => a.OffsetXOver);
        builder.Property(a => a.OffsetY).IsRequired();
        builder.Property(a => a.OffsetYOver);
        builder.Property(a => a.OffsetZ).IsRequired();
        builder.Property(a => a.OffsetZOver);
        builder.Property(a => a.NozzleDiameter).IsRequired();
        builder.Property(a => a.NozzleDiameterOver);
        builder.Property(a => a.HeatupSpeed).IsRequired();
        builder.Property(a => a.HeatupSpeedOver);
        builder.Property(a => a.HasFan).IsRequired();
        builder.Property(a => a.HasFanOver);
        builder.Property(a => a.FanIndex).IsRequired();
        builder.Property(a => a.FanIndexOver);
        // HasOne<Printer>() gives ExtruderP no navigation to Printer; IsRequired makes PrinterId
        // non-null, so every row must reference a printer.
        builder.HasOne<Printer>().WithMany(a => a.ExtruderPs).HasForeignKey(a => a.PrinterId).IsRequired();
    }
}
