/*
 * Entity Framework Core fluent mappings for three entity types: ProfileMaterial, SettingSet and
 * SlotExtruderMaterialEntity. Each method takes the builder for its type and sets the table name,
 * a Guid primary key stored as a string, and the relationships that tie the rows to their parent
 * Profile, Printer or Slot. None of the methods depends on another, so they can be applied in any
 * order.
 */
using Aura.Models.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Common;
using System.Diagnostics.Contracts;
using System.Reflection.PortableExecutable;

namespace Aura.DB.DbContext
{
    public partial class AuraDbContext : Microsoft.EntityFrameworkCore.DbContext
    {
        private void ConfigureProfileMaterials(EntityTypeBuilder<ProfileMaterial> builder)
        {
            builder.ToTable("ProfileMaterials");

            // GuidToStringConverter stores the Guid key in its string form, so the Id column is
            // text rather than a native GUID column.
            builder.Property(a => a.Id)
                .IsRequired()
                .HasConversion<GuidToStringConverter>();

            builder.HasKey(a => a.Id);

            // HasOne<Profile>() declares no navigation on ProfileMaterial, and the inverse side
            // fills Profile.ProfileMaterials.
            builder.HasOne<Profile>()
                .WithMany(d => d.ProfileMaterials)
                .HasForeignKey(a => a.ProfileId)
                .IsRequired();

            // The Plastic and Composite links are not marked required, so Entity Framework Core
            // takes their optionality from whether PlasticId and CompositeId are nullable.
            builder.HasOne<Plastic>()
                .WithMany()
                .HasForeignKey(a => a.PlasticId);

            builder.HasOne<Composite>()
                .WithMany()
                .HasForeignKey(a => a.CompositeId);
        }

        private void ConfigureSettingSets(EntityTypeBuilder<SettingSet> builder)
        {
            builder.ToTable("SettingsSets");

            builder.Property(a => a.Id)
                   .IsRequired()
                   .HasConversion<GuidToStringConverter>();

            builder.HasKey(a => a.Id);

            // These calls only include the columns under convention mapping. Of these properties,
            // only PrinterId gets a relationship below.
            builder.Property(a => a.PrinterId);
            builder.Property(a => a.ProfileId);
            builder.Property(a => a.Inset0SemId);
            builder.Property(a => a.InsetXPSemId);
            builder.Property(a => a.InfillPSemId);
            builder.Property(a => a.InfillPCellularSemId);
            builder.Property(a => a.SupportSemId);
            builder.Property(a => a.SupportInterfaceSemId);
            builder.Property(a => a.BrimSemId);
            builder.Property(a => a.SkirtSemId);
            builder.Property(a => a.InsetXFSemId);
            builder.Property(a => a.InfillFSemId);

            builder.HasOne<Printer>()
                   .WithMany(_ => _.SettingSets)
                   .HasForeignKey(a => a.PrinterId)
                   .IsRequired();
        }

        private void ConfigureSlotExtruderMaterials(EntityTypeBuilder<SlotExtruderMaterialEntity> builder)
        {
            builder.ToTable("SlotExtruderMaterials");

            // Fluent calls accumulate on the builder, so declaring the key before configuring Id
            // has the same effect.
            builder.HasKey(a => a.Id);

            builder.Property(a => a.Id)
                   .IsRequired()
                   .HasConversion<GuidToStringConverter>();

            builder.Property(a => a.SlotId)
                   .IsRequired();

            builder.Property(a => a.ExtruderCId);
            builder.Property(a => a.ExtruderPId);
            builder.Property(a => a.PlasticId);
            builder.Property(a => a.CompositeId);

            // The relationship is required to match the IsRequired call on SlotId, and the inverse
            // side fills Slot.SlotExtruderMaterialEntitys.
            builder.HasOne<Slot>()
                   .WithMany(s => s.SlotExtruderMaterialEntitys)
                   .HasForeignKey(a => a.SlotId)
                   .IsRequired();
        }
    }
}
