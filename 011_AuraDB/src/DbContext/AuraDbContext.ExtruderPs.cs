/*
 * Maps the ExtruderP entity to the ExtruderPs table. Its Guid key is stored as text, and each
 * required base setting has an optional matching Over column. Each row must belong to one Printer
 * through PrinterId.
 */
using Aura.Models.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace Aura.DB.DbContext
{
	
    public partial class AuraDbContext : Microsoft.EntityFrameworkCore.DbContext
    {
        // Fluent API configuration for entities
        private void ConfigureExtruderPs(EntityTypeBuilder<ExtruderP> builder)
        {
            builder.ToTable("ExtruderPs");  // Table name

            builder.HasKey(x => x.Id);  // Primary key

            // GuidToStringConverter stores the key in a string column, so SQL comparisons and
            // ordering on Id act on its text form.
            builder.Property(x => x.Id)
                .IsRequired()
                .HasConversion<GuidToStringConverter>();

            builder.Property(x => x.Name)
                .IsRequired();

            // Without IsRequired, EF Core takes this column's nullability from the property's CLR
            // type; every Over property below follows the same rule.
            builder.Property(x => x.NameOver);

            builder.Property(x => x.OffsetX)
                .IsRequired();
            builder.Property(x => x.OffsetXOver);

            builder.Property(x => x.OffsetY)
                .IsRequired();
            builder.Property(x => x.OffsetYOver);

            builder.Property(x => x.OffsetZ)
                .IsRequired();
            builder.Property(x => x.OffsetZOver);

            builder.Property(x => x.NozzleDiameter)
                .IsRequired();
            builder.Property(x => x.NozzleDiameterOver);

            builder.Property(x => x.HeatupSpeed)
                .IsRequired();
            builder.Property(x => x.HeatupSpeedOver);

            builder.Property(x => x.HasFan)
                .IsRequired();
            builder.Property(x => x.HasFanOver);

            builder.Property(x => x.FanIndex)
                .IsRequired();
            // The required relationship after this line has no navigation back to Printer on
            // ExtruderP, and EF Core's default for required relationships deletes extruders
            // together with their printer.
            builder.Property(x => x.FanIndexOver);

            // Relationship with Printer (1:N)
            builder.HasOne<Printer>()
                .WithMany(x=>x.ExtruderPs)
                .HasForeignKey(p => p.PrinterId)
                .IsRequired();
        }



    }

}
