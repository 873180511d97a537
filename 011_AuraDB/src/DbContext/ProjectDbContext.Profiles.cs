using Aura.Models.Entities;
using Aura.Models.Helpers;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace Aura.DB.DbContext
{
    public partial class ProjectDbContext : Microsoft.EntityFrameworkCore.DbContext
    {
        /// <summary>
        /// Maps Profile onto the Profiles table of a project file, as AuraDbContext maps it in
        /// settings.db: the Guid key as text, every setting and its Over column by convention.
        /// </summary>
        private void ConfigureProfiles(EntityTypeBuilder<Profile> builder)
        {
            builder.ToTable("Profiles");
            builder.HasKey(a => a.Id);
            builder.Property(a => a.Id).IsRequired().HasConversion<GuidToStringConverter>();
            builder.Property(a => a.Edition).IsRequired();
            builder.Property(a => a.Name).IsRequired();
            builder.Property(a => a.IsBelmetoApproved).IsRequired();
            builder.Property(a => a.Version).IsRequired();
            builder.Property(a => a.LayersAndFanSpeedsArray)
                .HasConversion(
                    v => ProfileLayersAndFanSpeedsArrayConverter.Serialize(v),
                    v => ProfileLayersAndFanSpeedsArrayConverter.Deserialize(v));
        }
    }
}
