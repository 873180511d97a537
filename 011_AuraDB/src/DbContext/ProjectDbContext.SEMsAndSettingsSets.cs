/*
 * Maps slot-extruder-material records and settings sets to their own tables, storing their Guid
 * keys as strings and declaring foreign keys without navigation properties. Each settings set
 * holds ten separate foreign keys into SlotExtruderMaterials.
 */
using Aura.Models.Entities;
using Aura.Models.Entities.Project;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace Aura.DB.DbContext;

public partial class ProjectDbContext: Microsoft.EntityFrameworkCore.DbContext {
    private void ConfigureSEMs(EntityTypeBuilder<SlotExtruderMaterial> builder)
    {
        builder.ToTable("SlotExtruderMaterials");

        builder.HasKey(a => a.Id);

        // GuidToStringConverter saves the Guid in its string form, so the key column holds text
        // rather than a native Guid type.
        builder.Property(a => a.Id).IsRequired()
            .HasConversion<GuidToStringConverter>();

        // IsRequired makes SlotId a required relationship, which by EF Core convention cascades
        // deletes from Slot. The other four keys carry no IsRequired, so whether they are optional
        // follows from their property types.
        builder.HasOne<Slot>().WithMany().HasForeignKey(a => a.SlotId).IsRequired();
        builder.HasOne<ExtruderC>().WithMany().HasForeignKey(a => a.ExtruderCId);
        builder.HasOne<ExtruderP>().WithMany().HasForeignKey(a => a.ExtruderPId);
        builder.HasOne<Plastic>().WithMany().HasForeignKey(a => a.PlasticId);
        builder.HasOne<Composite>().WithMany().HasForeignKey(a => a.CompositeId);
    }
    private void ConfigureSettingsSets(EntityTypeBuilder<SettingsSet> builder)
    {
        builder.ToTable("SettingsSets");

        builder.HasKey(a => a.Id);

        builder.Property(a => a.Id).IsRequired().HasConversion<GuidToStringConverter>();
        // ProfileGroupId is mapped only as a column; no relationship or constraint is configured
        // for it here.
        builder.Property(a => a.ProfileGroupId);

        builder.HasOne<Printer>().WithMany().HasForeignKey(a => a.PrinterId);
        builder.HasOne<Profile>().WithMany().HasForeignKey(a => a.ProfileId);
        // Each HasOne call makes its own relationship to the same principal type. An empty
        // WithMany leaves no navigation to merge them, so removing a line drops that foreign-key
        // constraint.
        builder.HasOne<SlotExtruderMaterial>().WithMany().HasForeignKey(a => a.Inset0SemId);
        builder.HasOne<SlotExtruderMaterial>().WithMany().HasForeignKey(a => a.InsetXpSemId);
        builder.HasOne<SlotExtruderMaterial>().WithMany().HasForeignKey(a => a.InfillPSemId);
        builder.HasOne<SlotExtruderMaterial>().WithMany().HasForeignKey(a => a.InfillPCellularSemId);
        builder.HasOne<SlotExtruderMaterial>().WithMany().HasForeignKey(a => a.SupportSemId);
        builder.HasOne<SlotExtruderMaterial>().WithMany().HasForeignKey(a => a.SupportInterfaceSemId);
        builder.HasOne<SlotExtruderMaterial>().WithMany().HasForeignKey(a => a.BrimSemId);
        builder.HasOne<SlotExtruderMaterial>().WithMany().HasForeignKey(a => a.SkirtSemId);
        builder.HasOne<SlotExtruderMaterial>().WithMany().HasForeignKey(a => a.InsetXfSemId);
        builder.HasOne<SlotExtruderMaterial>().WithMany().HasForeignKey(a => a.InfillFSemId);

    }
}
