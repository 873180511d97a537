using Microsoft.EntityFrameworkCore;
using Aura.Models.Entities;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using static Aura.DB.DbContext.ProfileConfiguration;

namespace Aura.DB.DbContext
{
    /// <summary>
    /// Entry point for the Aura SQLite database, defines DbSet of models and Entity relations.
    /// </summary>
    public partial class AuraDbContext : Microsoft.EntityFrameworkCore.DbContext
    {
        /// <summary>
        /// Defines contextual Options for this DB context
        /// </summary>
        /// <param name="options"></param>
        public AuraDbContext(DbContextOptions<AuraDbContext> options) : base(options) { }

        #region DbSets
        /// <summary>
        /// Plastic's stored in the Database 
        /// </summary>
        public DbSet<Plastic> Plastics { get; set; } = null!;

        /// <summary>
        /// Composites stored in the Database
        /// </summary>
        public DbSet<Composite> Composites { get; set; } = null!;

        /// <summary>
        /// Collection of ExtruderC configured for all the machines in this application setup
        /// </summary>
        public DbSet<ExtruderC> ExtruderCs { get; set; } = null!;

        /// <summary>
        /// Collection of ExtruderP configured for all the machines in this application setup
        /// </summary>
        public DbSet<ExtruderP> ExtruderPs { get; set; } = null!;

        /// <summary>
        /// Collection of Slots configured for this application setup
        /// </summary>
        public DbSet<Slot> Slots { get; set; } = null!;

        /// <summary>
        /// Collection of Printer
        /// </summary>
        public DbSet<Printer> Printers { get; set; } = null!;

        /// <summary>
        /// Collection of material configuration defined for this application setup
        /// </summary>
        public DbSet<ProfileMaterial> ProfileMaterials { get; set; } = null!;

        /// <summary>
        /// Represents the Printer Profile defined in this application setup
        /// </summary>
        public DbSet<Profile> Profiles { get; set; } = null!;

        /// <summary>
        /// Link between slot, extruder and material
        /// </summary>
        public DbSet<SlotExtruderMaterialEntity> SlotExtruderMaterials { get; set; } = null!;

        /// <summary>
        /// Represents the Print Settings of a Profile
        /// </summary>
        public DbSet<SettingSet> SettingSets { get; set; } = null!;

        #endregion


        /// <inheritdoc/>
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // The base call runs before the entity setup below, so any settings made here take
            // precedence over it. EF Core builds and caches this model once per context type, not
            // once per instance, so changes here apply only after the app restarts and need a
            // matching migration.
            base.OnModelCreating(modelBuilder);

            // Configure Plastics Entity room DB structure
            modelBuilder.Entity<Plastic>(ConfigurePlastics);

            // Configure Composite Entity room DB structure
            modelBuilder.Entity<Composite>(ConfigureComposite);

            // Configure ExtruderC Entity room DB structure
            modelBuilder.Entity<ExtruderC>(ConfigureExtruderCs);

            // Configure ExtruderP Entity room DB structure
            modelBuilder.Entity<ExtruderP>(ConfigureExtruderPs);

            // Configure Slot Entity room DB structure
            modelBuilder.Entity<Slot>(ConfigureSlots);

            // Configure Printer Entity DB structure
            modelBuilder.Entity<Printer>(ConfigurePrinters);

            // Configure Profile, ProfileMaterial, SettingSet and SlotExtruderMaterial entities
            modelBuilder.Entity<Profile>(ConfigureProfiles);
            // Each Entity<T>(action) call runs the given method on the builder for T. This also
            // adds T to the model, even for a type that has no DbSet.
            modelBuilder.Entity<ProfileMaterial>(ConfigureProfileMaterials);
            // The model is validated only after this method returns, so these calls may refer to
            // each other's types in any order. Where two calls set the same relationship facet
            // from both ends, the later setting wins.
            modelBuilder.Entity<SettingSet>(ConfigureSettingSets);
            modelBuilder.Entity<SlotExtruderMaterialEntity>(ConfigureSlotExtruderMaterials);

        }
    }
}
