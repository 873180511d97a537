using Aura.Models.Entities;
using Aura.Models.Helpers;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace Aura.DB.DbContext
{
    /// <summary>
    /// The Profiles mapping that AuraDbContext (settings.db) and ProjectDbContext (a project file)
    /// share.
    /// </summary>
    internal static class ProfileConfiguration
    {
        /// <summary>
        /// Maps Profile onto the Profiles table. The Guid key is stored as text like the other
        /// settings tables; every setting and its Over column is mapped by convention.
        /// </summary>
        internal static void ConfigureProfiles(EntityTypeBuilder<Profile> builder)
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
