/*
 * Maps Slot entities to the "Slots" table with EF Core's fluent API, storing the Guid key as text
 * and linking each slot to one required Printer.
 */
using Aura.Models.Entities;
using Aura2.Aura.Models.Enums;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace Aura.DB.DbContext
{
    public partial class ProjectDbContext: Microsoft.EntityFrameworkCore.DbContext
    {
        private void ConfigureSlots(EntityTypeBuilder<Slot> builder)
        {
            builder.ToTable("Slots");
            builder.HasKey(a => a.Id);
            // GuidToStringConverter makes the database column hold the Guid's string form instead
            // of a native Guid type.
            builder.Property(a => a.Id).IsRequired().HasConversion<GuidToStringConverter>();
            builder.Property(a => a.Index).IsRequired();
            builder.Property(a => a.IndexOver);
            builder.Property(a => a.Type).IsRequired();
            builder.Property(a => a.TypeOver);

            // Slot has no Printer navigation here, only PrinterId; IsRequired makes that foreign
            // key non-nullable.
            builder.HasOne<Printer>()
                .WithMany(a => a.Slots)
                .HasForeignKey(a => a.PrinterId)
                .IsRequired();
        }
    }
}
