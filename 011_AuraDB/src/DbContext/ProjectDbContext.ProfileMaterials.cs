/*
 * Maps ProfileMaterial entities to the ProfileMaterials table and sets up their key and links to
 * Profile, Plastic and Composite.
 */
using Aura.Models.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace Aura.DB.DbContext
{
    public partial class ProjectDbContext : Microsoft.EntityFrameworkCore.DbContext
    {
        private void ConfigureProfileMaterials(EntityTypeBuilder<ProfileMaterial> builder)
        {
            builder.ToTable("ProfileMaterials");
            builder.HasKey(a => a.Id);
            // The Guid key is converted to text for storage, so the column holds the string form
            // of each Id.
            builder.Property(a => a.Id).IsRequired(true).HasConversion<GuidToStringConverter>();
            builder.Property(a => a.ProfileGroupId);
            // Every material needs one owning Profile, which lists its materials through
            // ProfileMaterials.
            builder.HasOne<Profile>()
                .WithMany(a => a.ProfileMaterials)
                .HasForeignKey(a => a.ProfileId)
                .IsRequired(true);
            // Plastic and Composite links are not marked required here and have no collection on
            // the other side.
            builder.HasOne<Plastic>()
                .WithMany()
                .HasForeignKey(a => a.PlasticId);
            builder.HasOne<Composite>()
                .WithMany()
                .HasForeignKey(a => a.CompositeId);
        }
    }
}
