/*
 * Maps Slot to a "Slots" table for Entity Framework Core, each slot belonging to one Printer.
 */
using Aura.Models.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace Aura.DB.DbContext;

public partial class AuraDbContext : Microsoft.EntityFrameworkCore.DbContext
{


    private void ConfigureSlots(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<Slot> builder)
    {
        builder.ToTable("Slots");
        
        builder.HasKey(a => a.Id);
        // The converter stores the Guid key as text in the column rather than as a native Guid
        // type.
        builder.Property(a => a.Id).IsRequired().HasConversion(new GuidToStringConverter());
        builder.Property(a => a.Index).IsRequired();
        builder.Property(a => a.IndexOver);
        builder.Property(a => a.Type).IsRequired();
        builder.Property(a => a.TypeOver);
        // Slot has no Printer navigation of its own, and IsRequired makes PrinterId mandatory for
        // every slot.
        builder.HasOne<Printer>().WithMany(a => a.Slots).HasForeignKey(a => a.PrinterId).IsRequired();
    }
    
}
