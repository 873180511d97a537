/*
 * Maps the monolith's entities onto database tables for Entity Framework Core with the Npgsql
 * provider. OnModelCreating runs the base setup and then hands the model builder to three groups:
 * the settings entities, projects and global notifications. Each group passes its entity types to
 * their own configure methods. Those methods choose table names and keys, mark required columns
 * and attach value converters, so values such as project ids, timestamps and JSON data have one
 * shape in memory and another in their columns. The DbSet properties expose the mapped entities
 * for queries.
 */
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Entitites;
using Aura.Printing.Domain.Entities;
using Aura2.Aura.Models.Enums;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using System.Globalization;
using System.Text.Json;

namespace Aura.Monolith.Infrastructure.Data;

public partial class MonolithDbContext : DbContext
{
    public DbSet<GlobalNotification> GlobalNotifications { get; set; }

    /// <summary>
    /// All provider and connection settings arrive through options and are passed straight to
    /// DbContext.
    /// </summary>
    public MonolithDbContext(DbContextOptions<MonolithDbContext> options) : base(options)
    {
    }

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        // The base configuration runs first, and the entity-specific configuration is applied on
        // top of it.
        base.OnModelCreating(modelBuilder);

        SettingsOnModelCreating(modelBuilder);
        ProjectsOnModelCreating(modelBuilder);
        // GlobalNotification is configured inline here rather than through a group method like the
        // settings and project entities.
        modelBuilder.Entity<GlobalNotification>(ConfigureGlobalNotifications);
    }

    private void ConfigureGlobalNotifications(EntityTypeBuilder<GlobalNotification> builder)
    {
        builder.ToTable("GlobalNotifications");
        builder.HasKey(g => g.Id);
        
        // Свойство Message является обязательным.
        builder.Property(g => g.Message).IsRequired();

        // Устанавливаем необходимый внешний ключ
        builder.HasOne<MonolithUser>().WithMany().HasForeignKey(g => g.UserId).IsRequired();

        // Values are written to the column unchanged. On read only the Kind is set to Utc and the
        // clock value is kept, so a stored 09:15 comes back as 09:15 with Kind Utc. Writers
        // therefore need to supply UTC times, or a local time is read back as if it were UTC.
        builder.Property(g => g.StartShowing)
        .IsRequired()
        .HasConversion(v => v, v => DateTime.SpecifyKind(v, DateTimeKind.Utc));

        // Uses the same write-unchanged, read-as-UTC conversion as StartShowing.
        builder.Property(g => g.EndShowing)
        .IsRequired()
        .HasConversion(v => v, v => DateTime.SpecifyKind(v, DateTimeKind.Utc));
    }

    public DbSet<Project> Projects { get; set; }
    private void ProjectsOnModelCreating(ModelBuilder modelBuilder)
    {
        modelBuilder.Entity<Project>(ConfigureProjects);
    }

    /// <summary>
    /// Projects stores ids as text, timestamps as fixed-format UTC strings and Data as raw JSON
    /// text, so every Project column read or written passes through one of these converters.
    /// </summary>
    private void ConfigureProjects(EntityTypeBuilder<Project> builder)
    {
        // Writing converts to UTC first; a value whose Kind is Unspecified is treated as local.
        // For example, 14:30 local at UTC+3 is stored as "…T11:30:00.0000000Z". Seven fraction
        // digits keep full tick precision, and the fixed width makes string order match time
        // order. On read, RoundtripKind sees the trailing Z and returns a value with Kind Utc.
        var dateTimeConverter = new ValueConverter<DateTime, string>(
            v => v.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffffffZ"),
            v => DateTime.Parse(v, null, DateTimeStyles.RoundtripKind));

        builder.ToTable("Projects");

        // Guids are stored in their default hyphenated string form and parsed back with
        // Guid.Parse, which throws if a stored value is not a valid Guid.
        builder.Property(a => a.Id)
            .IsRequired()
            .HasConversion(
                guid => guid.ToString(),
                text => Guid.Parse(text));
        builder.Property(a => a.UserId)
            .IsRequired()
            .HasConversion(
                guid => guid.ToString(),
                text => Guid.Parse(text));
        // CompanyId has no IsRequired, so whether its column is nullable follows the property's
        // own type.
        builder.Property(a => a.CompanyId)
            .HasConversion(
                guid => guid.ToString(),
                text => Guid.Parse(text));
        builder.Property(a => a.Name);
        // The three project timestamps share the one converter, so they all round-trip as UTC.
        builder.Property(a => a.CreationDateTime)
            .HasConversion(dateTimeConverter);
        builder.Property(a => a.LastUpdateDateTime)
            .HasConversion(dateTimeConverter);
        builder.Property(a => a.LastSlicingDateTime)
            .HasConversion(dateTimeConverter);
        // Data holds the project data as JSON text; OmitProjectData leaves it out of shallow reads.
        builder.Property(a => a.Data)
            .HasConversion(
                doc => doc.RootElement.GetRawText(),
                text => System.Text.Json.JsonDocument.Parse(text, default));
        // These properties are mapped by convention, with no converter and no explicit
        // requiredness.
        builder.Property(a => a.Thumbnail56);
        builder.Property(a => a.Thumbnail80);
        builder.Property(a => a.Thumbnail256);
        builder.Property(a => a.IsTemp);
        builder.Property(a => a.PrintMode);

        // Because Id goes through the string converter, the primary key column holds text, not a
        // native uuid.
        builder.HasKey(a => a.Id);
    }
    
    #region Settings
    
    public DbSet<Plastic> Plastics { get; set; }
    public DbSet<Composite> Composites { get; set; }
    public DbSet<ExtruderC> ExtruderCs { get; set; }
    public DbSet<ExtruderP> ExtruderPs { get; set; }
    public DbSet<Slot> Slots { get; set; }
    public DbSet<PrinterProperties> PrinterProperties { get; set; }
    public DbSet<ProfileMaterial> ProfileMaterials { get; set; }
    public DbSet<Profile> Profiles { get; set; }
    public DbSet<ProfileGroup> ProfileGroups { get; set; }
    public DbSet<SlotExtruderMaterialEntity> SlotExtruderMaterials { get; set; }
    public DbSet<SettingSet> SettingsSets { get; set; }

    /// <summary>
    /// Each settings entity type is registered with its own configure method; the DbSets above
    /// expose the same types.
    /// </summary>
    private void SettingsOnModelCreating(ModelBuilder modelBuilder)
    {
        modelBuilder.Entity<Plastic>(ConfigurePlastics);
        modelBuilder.Entity<Composite>(ConfigureComposite);
        modelBuilder.Entity<ExtruderC>(ConfigureExtruderCs);
        modelBuilder.Entity<ExtruderP>(ConfigureExtruderPs);
        modelBuilder.Entity<Slot>(ConfigureSlots);
        modelBuilder.Entity<PrinterProperties>(ConfigurePrinterProperties);
        modelBuilder.Entity<Profile>(ConfigureProfiles);
        modelBuilder.Entity<ProfileGroup>(ConfigureProfileGroups);
        modelBuilder.Entity<ProfileMaterial>(ConfigureProfileMaterials);
        modelBuilder.Entity<SlotExtruderMaterialEntity>(ConfigureSlotExtruderMaterials);
        modelBuilder.Entity<SettingSet>(ConfigureSettingsSets);
    }

    private void ConfigurePlastics(EntityTypeBuilder<Plastic> builder)
    {
        builder.ToTable("Plastics");

        // HasScopedIdentity is applied to the entity before the key is declared.
        builder.HasScopedIdentity();
        // The database key is the identity column Key, not Id; Id is unique only within the scope
        // given by the index below.
        builder.HasKey(s => s.Key);
        builder.Property(s => s.Key).UseIdentityColumn();

        // Two rows may share an Id if CompanyId, UserId or ProjectId differ. If any of these
        // columns can be null, PostgreSQL's default unique index treats nulls as distinct, so such
        // rows are not blocked from repeating.
        builder.HasIndex(e => new { e.CompanyId, e.UserId, e.ProjectId, e.Id })
            .IsUnique()
            .HasDatabaseName("IX_Plastics_CompanyId_UserId_ProjectId_Id");

        // Each required setting is mapped as NOT NULL. Its companion with the Over suffix has no
        // IsRequired, so that column's nullability follows the property type.
        builder.Property(a => a.Edition).IsRequired();
        builder.Property(a => a.Name).IsRequired();
        builder.Property(a => a.NameOver);
        builder.Property(a => a.PlasticType).IsRequired();
        builder.Property(a => a.PlasticTypeOver);
        builder.Property(a => a.Manufacturer).IsRequired();
        builder.Property(a => a.ManufacturerOver);
        builder.Property(a => a.Color).IsRequired();
        builder.Property(a => a.ColorOver);
        builder.Property(a => a.FilamentDiameter).IsRequired();
        builder.Property(a => a.FilamentDiameterOver);
        builder.Property(a => a.TemperaturePrint).IsRequired();
        builder.Property(a => a.TemperaturePrintOver);
        builder.Property(a => a.TemperatureOnFLs).IsRequired();
        builder.Property(a => a.TemperatureOnFLsOver);
        builder.Property(a => a.TemperatureWait).IsRequired();
        builder.Property(a => a.TemperatureWaitOver);
        builder.Property(a => a.EnablePreheat).IsRequired();
        builder.Property(a => a.EnablePreheatOver);
        builder.Property(a => a.TemperaturePreheat).IsRequired();
        builder.Property(a => a.TemperaturePreheatOver);
        builder.Property(a => a.BedTemperature).IsRequired();
        builder.Property(a => a.BedTemperatureOver);
        builder.Property(a => a.ChamberTemperature).IsRequired();
        builder.Property(a => a.ChamberTemperatureOver);
        builder.Property(a => a.BedTemperatureOnFLs).IsRequired();
        builder.Property(a => a.BedTemperatureOnFLsOver);
        builder.Property(a => a.FirstLayersHeight).IsRequired();
        builder.Property(a => a.FirstLayersHeightOver);
        builder.Property(a => a.RetractionSpeed).IsRequired();
        builder.Property(a => a.RetractionSpeedOver);
        builder.Property(a => a.RetractionLengthOnTravel).IsRequired();
        builder.Property(a => a.RetractionLengthOnTravelOver);
        builder.Property(a => a.RetractionLengthOnToolChange).IsRequired();
        builder.Property(a => a.RetractionLengthOnToolChangeOver);
        builder.Property(a => a.RetractMinimumTravelNoCrossing).IsRequired();
        builder.Property(a => a.RetractMinimumTravelNoCrossingOver);
        builder.Property(a => a.RetractMinimumTravelOnCrossing).IsRequired();
        builder.Property(a => a.RetractMinimumTravelOnCrossingOver);
        builder.Property(a => a.CoastAtEndLength).IsRequired();
        builder.Property(a => a.CoastAtEndLengthOver);
        builder.Property(a => a.WipeNozzleLength).IsRequired();
        builder.Property(a => a.WipeNozzleLengthOver);
        builder.Property(a => a.ExtrusionSpeedP).IsRequired();
        builder.Property(a => a.ExtrusionSpeedPOver);
        builder.Property(a => a.ExtraLengthP).IsRequired();
        builder.Property(a => a.ExtraLengthPOver);
        builder.Property(a => a.ExtraLengthPOnToolChange).IsRequired();
        builder.Property(a => a.ExtraLengthPOnToolChangeOver);
        builder.Property(a => a.ZhopP).IsRequired();
        builder.Property(a => a.ZhopPOver);
        builder.Property(a => a.EnablePrintCooling).IsRequired();
        builder.Property(a => a.EnablePrintCoolingOver);
        builder.Property(a => a.FirstLayersFanHeight).IsRequired();
        builder.Property(a => a.FirstLayersFanHeightOver);
        builder.Property(a => a.FirstLayersFanSpeed).IsRequired();
        builder.Property(a => a.FirstLayersFanSpeedOver);
        builder.Property(a => a.RegularFanSpeed).IsRequired();
        builder.Property(a => a.RegularFanSpeedOver);
        builder.Property(a => a.MaximumFanSpeed).IsRequired();
        builder.Property(a => a.MaximumFanSpeedOver);
        builder.Property(a => a.LayerTimeForMaxCooling).IsRequired();
        builder.Property(a => a.LayerTimeForMaxCoolingOver);
        builder.Property(a => a.EnableSlowDownAtShortPrintTimeLayer).IsRequired();
        builder.Property(a => a.EnableSlowDownAtShortPrintTimeLayerOver);
        builder.Property(a => a.MinPrintSpeedForSlowDownAtShortPrintTimeLayer).IsRequired();
        builder.Property(a => a.MinPrintSpeedForSlowDownAtShortPrintTimeLayerOver);
        builder.Property(a => a.Density).IsRequired();
        builder.Property(a => a.DensityOver);
        builder.Property(a => a.CostPerSpool).IsRequired();
        builder.Property(a => a.CostPerSpoolOver);
        builder.Property(a => a.SpoolWeight).IsRequired();
        builder.Property(a => a.SpoolWeightOver);
        builder.Property(a => a.Description).IsRequired();
        builder.Property(a => a.DescriptionOver);
        // These four closing properties have no Over companion and are required.
        builder.Property(a => a.IsBelmetoApproved).IsRequired();
        builder.Property(a => a.Version).IsRequired();
        builder.Property(a => a.SourceType).IsRequired();
        // SourceProjectId and OriginalApTemplateId have no IsRequired, so their nullability
        // follows their property types.
        builder.Property(a => a.SourceProjectId);
        builder.Property(a => a.OriginalApTemplateId);
    }
      
    #endregion
}
