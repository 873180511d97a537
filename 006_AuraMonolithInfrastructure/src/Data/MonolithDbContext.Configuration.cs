/*
 * Maps three printer-hardware entity types onto their tables as part of this context's model
 * setup. Each private method receives the EntityTypeBuilder for one type, names its table,
 * declares an integer identity Key as the primary key and links each row to a PrinterProperties
 * parent through PrinterKey. The two extruder methods also store their Guid identifiers as
 * lowercase text. Paired settings follow one pattern: the value itself is required, while its Over
 * companion gets its requiredness from the CLR type unless stated. The methods share no state, so
 * their order does not matter.
 */
using Aura.Monolith.Domain.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Aura.Monolith.Infrastructure.Data;

public partial class MonolithDbContext : DbContext
{
    /// <summary>
    /// Configures ExtruderP rows, which hang off a printer and may also belong to a project and a
    /// user.
    /// </summary>
    private void ConfigureExtruderPs(EntityTypeBuilder<ExtruderP> builder)
    {
        builder.ToTable("ExtruderPs");

        // The Guid is written with ToString and lowercased, so every stored Id is one case for
        // text comparisons. Guid.Parse reads it back whatever the case.
        builder.Property(a => a.Id)
            .IsRequired()
            .HasConversion(
                guid => guid.ToString().ToLower(),
                text => Guid.Parse(text));

        builder.Property(a => a.CompanyId)
            .IsRequired()
            .HasConversion(
                guid => guid.ToString().ToLower(),
                text => Guid.Parse(text));

        // Optional: EF Core passes only non-null values to a converter, so a null UserId is stored
        // as NULL without calling Guid.Parse or ToString.
        builder.Property(a => a.UserId)
            .IsRequired(false)
            .HasConversion(
                guid => guid.ToString().ToLower(),
                text => Guid.Parse(text));

        builder.Property(a => a.ProjectId)
            .IsRequired(false)
            .HasConversion(
                guid => guid.ToString().ToLower(),
                text => Guid.Parse(text));

        // The database key is the integer Key, not the Guid Id, so Id is an ordinary column and
        // this mapping does not make it unique.
        builder.HasKey(s => s.Key);
        // The database generates Key on insert, so a new entity leaves Key at its default and
        // reads the value back after saving.
        builder.Property(s => s.Key).UseIdentityColumn();

        // ==== Foreign Keys ====

        // Project <-> ExtruderP
        builder.HasOne<Project>() // The related entity (Project)
            .WithMany(a => a.ExtruderPs) // Navigation property in Project
            .HasForeignKey(a => a.ProjectId); // Foreign key in ExtruderPs

        //Printer <-> ExtruderP
        builder.Property(a => a.PrinterId)
            .HasConversion(
                guid => guid.ToString().ToLower(),
                text => Guid.Parse(text));

        // This is a non-unique composite index with Id first. Lookups by Id can use it as a
        // leading prefix, but filters on UserId, ProjectId or PrinterId without Id cannot.
        builder.HasIndex(a => new { a.Id, a.UserId, a.ProjectId, a.PrinterId });

        // The join uses the integer PrinterKey. PrinterId above is only a stored Guid column
        // outside the foreign key, and nothing here keeps the two in agreement.
        builder.HasOne<PrinterProperties>() // The related entity (Printer)
            .WithMany(a => a.ExtruderPs) // Navigation property in Printer
            .HasForeignKey(a => a.PrinterKey); // Foreign key in ExtruderPs

        // ==== Properties ====

        builder.Property(a => a.Name)
            .IsRequired();

        // Each setting is required, while its "Over" companion holds null when no change is
        // pending.
        builder.Property(a => a.NameOver).IsRequired(false);

        // OffsetX is required even when OffsetXOver holds a value. The Over line has no IsRequired
        // call, so its nullability follows its CLR type.
        builder.Property(a => a.OffsetX)
            .IsRequired();
        builder.Property(a => a.OffsetXOver);

        builder.Property(a => a.OffsetY)
            .IsRequired();
        builder.Property(a => a.OffsetYOver);

        builder.Property(a => a.OffsetZ)
            .IsRequired();
        builder.Property(a => a.OffsetZOver);

        builder.Property(a => a.NozzleDiameter)
            .IsRequired();
        builder.Property(a => a.NozzleDiameterOver);

        builder.Property(a => a.HeatupSpeed)
            .IsRequired();
        builder.Property(a => a.HeatupSpeedOver);

        builder.Property(a => a.HasFan)
            .IsRequired();
        builder.Property(a => a.HasFanOver);

        builder.Property(a => a.FanIndex)
            .IsRequired();
        builder.Property(a => a.FanIndexOver);
    }

    /// <summary>
    /// Configures ExtruderC like ExtruderP, with the same Guid conversions, key and index, but has
    /// no Project relationship and adds cut, fiber and nozzle-contact settings.
    /// </summary>
    private void ConfigureExtruderCs(EntityTypeBuilder<ExtruderC> builder)
    {
        builder.ToTable("ExtruderCs");

        builder.Property(a => a.Id)
            .IsRequired()
            .HasConversion(
                guid => guid.ToString().ToLower(),
                text => Guid.Parse(text));

        builder.Property(a => a.CompanyId)
            .IsRequired()
            .HasConversion(
                guid => guid.ToString().ToLower(),
                text => Guid.Parse(text));

        builder.Property(a => a.UserId)
            .IsRequired(false)
            .HasConversion(
                guid => guid.ToString().ToLower(),
                text => Guid.Parse(text));

        builder.Property(a => a.ProjectId)
            .IsRequired(false)
            .HasConversion(
                guid => guid.ToString().ToLower(),
                text => Guid.Parse(text));

        builder.HasKey(s => s.Key);
        builder.Property(s => s.Key).UseIdentityColumn();

        // ==== Foreign Keys ====

        // Printer <-> ExtruderC Relationship
        builder.Property(a => a.PrinterId)
            .HasConversion(
                guid => guid.ToString().ToLower(),
                text => Guid.Parse(text));

        // This has the same Id-first composite index as ExtruderP, so the same prefix rule
        // applies.
        builder.HasIndex(a => new { a.Id, a.UserId, a.ProjectId, a.PrinterId });

        builder.HasOne<PrinterProperties>() // The related entity (Printer)
            .WithMany(a => a.ExtruderCs) // Navigation property in Printer
            .HasForeignKey(a => a.PrinterKey); // Foreign key in ExtruderCs

        // ==== Properties ====

        builder.Property(a => a.Name)
            .IsRequired();
        builder.Property(a => a.NameOver).IsRequired(false);

        builder.Property(a => a.OffsetX)
            .IsRequired();
        builder.Property(a => a.OffsetXOver);

        builder.Property(a => a.OffsetY)
            .IsRequired();
        builder.Property(a => a.OffsetYOver);

        builder.Property(a => a.OffsetZ)
            .IsRequired();
        builder.Property(a => a.OffsetZOver);

        builder.Property(a => a.CutDistance)
            .IsRequired();
        builder.Property(a => a.CutDistanceOver);

        builder.Property(a => a.FiberRestartLength)
            .IsRequired();
        builder.Property(a => a.FiberRestartLengthOver);

        builder.Property(a => a.HeatupSpeed)
            .IsRequired();
        builder.Property(a => a.HeatupSpeedOver);

        builder.Property(a => a.FanIndex)
            .IsRequired();
        builder.Property(a => a.FanIndexOver);

        builder.Property(a => a.FanIndex)
            .IsRequired();
        builder.Property(a => a.FanIndexOver);

        builder.Property(a => a.HasFan)
            .IsRequired();
        builder.Property(a => a.HasFanOver);

        builder.Property(a => a.CutCode)
            .IsRequired();
        builder.Property(a => a.CutCodeOver).IsRequired(false);

        builder.Property(a => a.NozzleContactRadius)
            .IsRequired();
        builder.Property(a => a.NozzleContactRadiusOver);

        builder.Property(a => a.NozzleContactRadiusExtended)
            .IsRequired();
        builder.Property(a => a.NozzleContactRadiusExtendedOver);

        // Unlike its neighbours, NozzleCDiameter has no IsRequired call, so its CLR type alone
        // decides whether it may be null.
        builder.Property(a => a.NozzleCDiameter);
        builder.Property(a => a.NozzleCDiameterOver);
    }

    /// <summary>
    /// Configures printer slots. This mapping sets up no Guid Id, company, user or project columns,
    /// only the key, the printer link and the index/type settings.
    /// </summary>
    private void ConfigureSlots(EntityTypeBuilder<Slot> builder)
    {
        builder.ToTable("Slots");

        builder.HasScopedIdentity();

        builder.HasKey(s => s.Key);
        builder.Property(s => s.Key).UseIdentityColumn();

        // Printer <-> Slot Relationship
        builder.Property(a => a.PrinterId)
            .HasConversion(
                guid => guid.ToString().ToLower(),
                text => Guid.Parse(text));

        // Slots link to their printer through PrinterKey, just as the extruders do, and PrinterId
        // again stays outside the foreign key.
        builder.HasOne<PrinterProperties>() // The related entity (Printer)
            .WithMany(a => a.Slots) // Navigation property in Printer
            .HasForeignKey(a => a.PrinterKey); // Foreign key in Slots

        // ==== Properties ====

        builder.Property(a => a.Index)
            .IsRequired();

        // IndexOver follows the same pending-change pairing as the extruder settings, with
        // nullability taken from its CLR type.
        builder.Property(a => a.IndexOver);

        builder.Property(a => a.Type)
            .IsRequired();

        // TypeOver pairs with the required Type in the same way.
        builder.Property(a => a.TypeOver);
    }
}
