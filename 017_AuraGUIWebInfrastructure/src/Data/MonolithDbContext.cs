/*
 * Maps Project onto the Projects table: Guid columns become text, DateTime columns become UTC
 * strings, and Id is the key. The repository reads and saves projects through the Projects set, so
 * each conversion here applies in both directions.
 */
using System;
using Aura.GUI.Web.Domain.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace Aura.GUI.Web.Infrastructure.Data;

public class MonolithDbContext : DbContext
{
    public DbSet<Project> Projects { get; set; }

    public MonolithDbContext(DbContextOptions<MonolithDbContext> options) : base(options)
    {
    }

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        base.OnModelCreating(modelBuilder);

        modelBuilder.Entity<Project>(ConfigureProjects);
    }

    private void ConfigureProjects(EntityTypeBuilder<Project> builder)
    {
        // Dates are stored as the monolith's context stores the same table: ISO 8601 UTC text with
        // seven fractional digits, read back with their kind.
        var isoConverter = new ValueConverter<DateTime, string>(
            v => v.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffffffZ"),
            v => DateTime.Parse(v, null, System.Globalization.DateTimeStyles.RoundtripKind));

        builder.ToTable("Projects");

        // Guids are stored as Guid.ToString() text in hyphenated form and read back with
        // Guid.Parse, which throws on text that is not a valid Guid.
        builder.Property(a => a.Id).IsRequired().HasConversion(guid => guid.ToString(), text => Guid.Parse(text));
        builder.Property(a => a.UserId).IsRequired().HasConversion(guid => guid.ToString(), text => Guid.Parse(text));
        builder.Property(a => a.CompanyId).HasConversion(guid => guid.ToString(), text => Guid.Parse(text));
        builder.Property(a => a.Name);
        builder.Property(a => a.CreationDateTime).HasConversion(isoConverter);
        builder.Property(a => a.LastUpdateDateTime).HasConversion(isoConverter);
        builder.Property(a => a.LastSlicingDateTime).HasConversion(isoConverter);
        builder.Property(a => a.Data);
        builder.Property(a => a.PrintMode);

        builder.HasKey(a => a.Id);
    }
}
