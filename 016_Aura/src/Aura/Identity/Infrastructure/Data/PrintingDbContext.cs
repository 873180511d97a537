using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Aura.Identity.Domain.Entities;

namespace Aura.Identity.Infrastructure.Data;

/// <summary>
/// Separate context over the MonolithUsers and MonolithCompanies tables, which map legacy users and
/// companies.
/// </summary>
public class PrintingDbContext : DbContext
{
  public DbSet<MonolithCompany> MonolithCompanies { get; set; }
  public DbSet<MonolithUser> MonolithUsers { get; set; }

  public PrintingDbContext(DbContextOptions<PrintingDbContext> options) : base(options)
  {
  }

  protected override void OnModelCreating(ModelBuilder modelBuilder)
  {
    base.OnModelCreating(modelBuilder);

    modelBuilder.Entity<MonolithUser>(ConfigureMonolithUsers);
    modelBuilder.Entity<MonolithCompany>(ConfigureMonolithCompanies);
  }

  private void ConfigureMonolithUsers(EntityTypeBuilder<MonolithUser> builder)
  {
    builder.ToTable("MonolithUsers");

    builder.HasKey(a => a.Id);

    // Ids are stored as lowercase text, e.g. "3C79..." is written as "3c79..."; reading back uses
    // Guid.Parse, so a row whose text is not a valid Guid throws on load.
    // The ids come from the identity service (the local user's is the empty Guid), never from here,
    // so updating a user writes its row rather than adding one under a new id.
    builder.Property(a => a.Id)
           .HasConversion(guid => guid.ToString().ToLower(), text => Guid.Parse(text))
           .ValueGeneratedNever();

    // Every legacy user must reference a legacy company; that company's Id uses the same text
    // conversion.
    builder.HasOne(a => a.MonolithCompany)
           .WithMany(a => a.Users)
           .HasForeignKey(a => a.CompanyId)
           .IsRequired();

    builder.Property(a => a.Email)
           .IsRequired();
    
    builder.Property(a => a.Token);
    
    builder.Property(a => a.RefreshToken);
    
    builder.Property(a => a.CloudUserId);
    
    builder.Property(a => a.FirstName);

    builder.Property(a => a.SecondName);
  }

  private void ConfigureMonolithCompanies(EntityTypeBuilder<MonolithCompany> builder)
  {
    builder.ToTable("MonolithCompanies");

    builder.HasKey(a => a.Id);

    // Same lowercase text conversion as MonolithUser.Id, so the key and the CompanyId foreign key
    // match as strings.
    builder.Property(a => a.Id)
           .HasConversion(guid => guid.ToString().ToLower(), text => Guid.Parse(text));

    builder.Property(a => a.Name);
  }
}
