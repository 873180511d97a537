using Aura.Models.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using ProjEntity = Aura.Models.Entities.Project;
using static Aura.DB.DbContext.ProfileConfiguration;

namespace Aura.DB.DbContext;

/// <summary>
/// База данных проекта (.proj)
/// </summary>
public partial class ProjectDbContext : Microsoft.EntityFrameworkCore.DbContext
{
    /// <summary>
    /// Конструктор с параметрами контекста
    /// </summary>
    public ProjectDbContext(DbContextOptions<ProjectDbContext> options)
        : base(options)
    { }

    /// <summary> Этапы печати проекта
    /// </summary>
    public DbSet<ProjEntity.Part> Parts { get; set; }

    /// <summary> Мета-данные проектов
    /// </summary>
    public DbSet<ProjEntity.ProjectMeta> Projects { get; set; }

    /// <summary> Правила слоёв
    /// </summary>
    public DbSet<ProjEntity.LayupRule> LayupRules { get; set; }

    /// <summary> Маски
    /// </summary>
    public DbSet<ProjEntity.MaskPart> MaskParts { get; set; }

    /// <summary> Ассоциация: слот-экструдер-материал
    /// </summary>
    public DbSet<ProjEntity.SlotExtruderMaterial> SlotExtruderMaterials { get; set; }

    /// <summary> Наборы настроек печати
    /// </summary>
    public DbSet<ProjEntity.SettingsSet> SettingsSets { get; set; }

    /// <summary> Типы пластмасс
    /// </summary>
    public DbSet<Plastic> Plastics { get; set; }

    /// <summary> Композитные материалы для FFF 3D печати
    /// </summary>
    public DbSet<Composite> Composites { get; set; }

    /// <summary> Экструдеры для печати композитными материалами (co-extrusion)
    /// </summary>
    public DbSet<ExtruderC> ExtruderCs { get; set; }

    /// <summary> Экструдеры для печати пластмассами (single-extrusion)
    /// </summary>
    public DbSet<ExtruderP> ExtruderPs { get; set; }

    /// <summary> Слоты принтера для экструдеров
    /// </summary>
    public DbSet<Slot> Slots { get; set; }

    /// <summary> Описания принтеров
    /// </summary>
    public DbSet<Printer> Printers { get; set; }

    /// <summary> Материалы печати выбранных для принтера профилей
    /// </summary>
    public DbSet<ProfileMaterial> ProfileMaterials { get; set; }

    /// <summary> Профили печати
    /// </summary>
    public DbSet<Profile> Profiles { get; set; }

    /// <inheritdoc />
    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        base.OnModelCreating(modelBuilder);

        // Each entity's mapping lives in its own Configure method. An entity left out here is
        // still mapped from its DbSet, but by convention only, without the table name, Guid
        // conversion and NOT NULL rules set in these methods.
        modelBuilder.Entity<ProjEntity.Part>(ConfigureParts);
        modelBuilder.Entity<ProjEntity.ProjectMeta>(ConfigureProjects);
        modelBuilder.Entity<ProjEntity.LayupRule>(ConfigureLayupRules);
        modelBuilder.Entity<ProjEntity.MaskPart>(ConfigureMaskParts);
        modelBuilder.Entity<ProjEntity.SlotExtruderMaterial>(ConfigureSEMs);
        modelBuilder.Entity<ProjEntity.SettingsSet>(ConfigureSettingsSets);
        modelBuilder.Entity<Plastic>(ConfigurePlastics);
        modelBuilder.Entity<Composite>(ConfigureComposite);
        modelBuilder.Entity<ExtruderC>(ConfigureExtruderCs);
        modelBuilder.Entity<ExtruderP>(ConfigureExtruderPs);
        modelBuilder.Entity<Slot>(ConfigureSlots);
        modelBuilder.Entity<Printer>(ConfigurePrinters);
        modelBuilder.Entity<Profile>(ConfigureProfiles);
        modelBuilder.Entity<ProfileMaterial>(ConfigureProfileMaterials);
    }

    private void ConfigureParts(EntityTypeBuilder<ProjEntity.Part> builder)
    {
        // The table name is set explicitly, so renaming the DbSet or the entity type leaves the
        // stored table name unchanged.
        builder.ToTable("Parts");

        // Primary Key
        builder.HasKey(a => a.Id);
        // The converter stores the Guid as TEXT in its string form, so lookups by Id compare text,
        // and a value in any other text form will not match.
        builder.Property(a => a.Id)
            .IsRequired()
            .HasConversion<GuidToStringConverter>();

        // NOT NULL column: saving a part with a null Name throws at SaveChanges instead of storing
        // it.
        builder.Property(a => a.Name)
            .IsRequired();

        builder.Property(a => a.Type)
            .IsRequired();

        builder.Property(a => a.Model)
            .IsRequired();

        builder.Property(a => a.IsEnabled)
            .IsRequired();

        builder.Property(a => a.IsLayupsEnabled)
            .IsRequired();

        builder.Property(a => a.IsMasksEnabled)
            .IsRequired();
    }

    private void ConfigureProjects(EntityTypeBuilder<ProjEntity.ProjectMeta> builder)
    {
        builder.ToTable("Projects");

        // Primary Key
        builder.HasKey(a => a.Id);
        // Stored as TEXT, the same way as Parts.Id.
        builder.Property(a => a.Id)
            .IsRequired()
            .HasConversion<GuidToStringConverter>();

        builder.Property(a => a.Name)
            .IsRequired();

        // All three thumbnail sizes are NOT NULL, so a project can't be saved while any one of
        // them is null.
        builder.Property(a => a.Thumbnail56)
            .IsRequired();

        builder.Property(a => a.Thumbnail80)
            .IsRequired();

        builder.Property(a => a.Thumbnail256)
            .IsRequired();

        builder.Property(a => a.IsBelmetoApproved)
            .IsRequired();

        // Without IsRequired, whether Data may be null follows the property's declared type.
        builder.Property(a => a.Data);
    }
}
