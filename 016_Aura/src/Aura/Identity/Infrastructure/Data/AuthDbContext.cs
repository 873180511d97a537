/*
 * Builds the EF Core model for the identity store on ASP.NET Core Identity, with Guid keys and
 * custom User, Role and UserRole types beside companies, login sessions and per-company user
 * counts. OnModelCreating lets the Identity base class build its default schema, then passes each
 * entity to a private Configure method that renames its table and adds columns, conversions and
 * relationships. DateTime columns are stored as long values through DateTimeUtcToTicksConverter,
 * and the Role configuration seeds a fixed set of roles with stable ids.
 */
using Aura.Identity.Domain.Entities;
using Aura.Util;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Aura.Identity.Infrastructure.Data;

/// <summary>
/// The generic arguments replace Identity's default user, role and user-role join types with the
/// application's own and make every Identity key a Guid. The claim, login and token types stay the
/// stock Identity classes.
/// </summary>
public class AuthDbContext : IdentityDbContext<
    User,
    Role,
    Guid,
    IdentityUserClaim<Guid>,
    UserRole,
    IdentityUserLogin<Guid>,
    IdentityRoleClaim<Guid>,
    IdentityUserToken<Guid>>
{
  public AuthDbContext(DbContextOptions<AuthDbContext> options) : base(options)
  {
  }

  public DbSet<Company> Companies { get; set; }
  public DbSet<LoginSession> LoginSessions { get; set; }
  /// <summary>
  /// Named CompanyUsers but typed as CompanyUserCount, which ConfigureCompanyUserCounts maps to the
  /// CompanyUsers table.
  /// </summary>
  public DbSet<CompanyUserCount> CompanyUsers { get; set; }

  protected override void OnModelCreating(ModelBuilder builder)
  {
    // Must run first. The base call builds the Identity schema, and the ToTable calls below
    // override its default table names. If it ran after them, its own names would win.
    base.OnModelCreating(builder);

    builder.Entity<Role>(ConfigureRole);
    builder.Entity<Company>(ConfigureCompany);
    builder.Entity<User>(ConfigureUser);
    builder.Entity<LoginSession>(ConfigureLoginSession);

    builder.Entity<IdentityUserClaim<Guid>>(ConfigureUserClaim);
    builder.Entity<IdentityUserLogin<Guid>>(ConfigureUserLogin);
    builder.Entity<IdentityRoleClaim<Guid>>(ConfigureRoleClaim);
    builder.Entity<UserRole>(ConfigureUserRole);
    builder.Entity<IdentityUserToken<Guid>>(ConfigureUserToken);
    
    builder.Entity<CompanyUserCount>(ConfigureCompanyUserCounts);
  }

  private void ConfigureCompany(EntityTypeBuilder<Company> builder)
  {
    builder.ToTable("Companies");

    builder.HasKey(a => a.Id);

    builder.Property(a => a.Name)
           .IsRequired()
           .HasMaxLength(40);

    builder.Property(a => a.Description);

    builder.Property(a => a.Country)
           .IsRequired();

    builder.Property(a => a.Address)
           .IsRequired();

    // Stored as a long column through the converter, so the database holds a number, not a date
    // type. Every DateTime column in this context uses the same conversion.
    builder.Property(a => a.CreationDate)
           .IsRequired()
           .HasConversion<long>(new DateTimeUtcToTicksConverter(null));
  }

  private void ConfigureCompanyUserCounts(EntityTypeBuilder<CompanyUserCount> builder)
  {
    builder.ToTable("CompanyUsers");

    builder.HasKey(a => a.Id);

    builder.Property(a => a.Count)
           .IsRequired();
  }

  private void ConfigureLoginSession(EntityTypeBuilder<LoginSession> builder)
  {
    builder.ToTable("LoginSessions");

    builder.HasKey(a => a.Id);

    builder.Property(a => a.RefreshToken)
           .IsRequired();

    builder.Property(a => a.DeviceIP)
           .IsRequired();

    builder.Property(a => a.LoginTime)
           .IsRequired()
           .HasConversion<long>(new DateTimeUtcToTicksConverter(null));

    builder.Property(a => a.LastSeen)
           .IsRequired()
           .HasConversion<long>(new DateTimeUtcToTicksConverter(null));
    
    // Each session belongs to exactly one user through a required UserId foreign key.
    // User.LoginSessions is the inverse collection.
    builder.HasOne(a => a.User)
           .WithMany(a => a.LoginSessions)
           .HasForeignKey(a => a.UserId)
           .IsRequired();
  }

  /// <summary>
  /// Besides column rules, this seeds six roles through HasData. Their ids and ConcurrencyStamp are
  /// constants because seed values that change between builds would make each new migration rewrite
  /// these rows.
  /// </summary>
  private void ConfigureRole(EntityTypeBuilder<Role> builder)
  {
    builder.ToTable("Roles");

    builder.Property(a => a.IsAdmin)
           .IsRequired();

    builder.Property(a => a.IsSuperAdmin)
           .IsRequired()
           .HasDefaultValue(false);
    
    // init required roles
    builder.HasData(new List<Role>
    {
            new Role(false, true,  false, false, false) {Id = new Guid("74090198-88c3-46a4-a5f6-7d196c55cdce"), Name = "AuraAdmin",            NormalizedName = "AuraAdmin".ToUpper(),            ConcurrencyStamp = "1"},
            new Role(true,  false, false, false, false) {Id = new Guid("3c790fb0-a210-451f-b3a7-ddd4ef284fb8"), Name = "CompanyAdmin",          NormalizedName = "CompanyAdmin".ToUpper(),          ConcurrencyStamp = "1"},
            new Role(false, false, false, false, false) {Id = new Guid("ff9ec549-4de0-4123-883d-5869701bcbe0"), Name = "User",                  NormalizedName = "User".ToUpper(),                  ConcurrencyStamp = "1"},
            new Role(false, false, true,  false, false) {Id = new Guid("478777e7-371c-4bcf-833c-b8db62af016d"), Name = "BillingAccountOwner",  NormalizedName = "BillingAccountOwner".ToUpper(),   ConcurrencyStamp = "1"},
            new Role(false, false, false, true,  false) {Id = new Guid("46b306a7-e28a-424c-a9bd-ef516cb714e4"), Name = "BillingAccountAdmin",  NormalizedName = "BillingAccountAdmin".ToUpper(),   ConcurrencyStamp = "1"},
            new Role(false, false, false, false, true)  {Id = new Guid("3b69ec64-caa2-4ba2-a01f-34599e6ff2c1"), Name = "ConnectUser",           NormalizedName = "ConnectUser".ToUpper(),           ConcurrencyStamp = "1"}
    });
  }

  private void ConfigureUser(EntityTypeBuilder<User> builder)
  {
    builder.ToTable("Users");

    builder.Property(a => a.ForgotPasswordCode);
    // The column is required, so a user who never asked for a reset still needs a value. The
    // default is default(DateTime), that is DateTime.MinValue, passed through the same ticks
    // converter.
    builder.Property(a => a.ForgotPasswordAskTime)
           .IsRequired()
           .HasDefaultValue(default(DateTime))
           .HasConversion<long>(new DateTimeUtcToTicksConverter(null));
    builder.Property(a => a.ForgotPasswordAttemptCount)
           .IsRequired()
           .HasDefaultValue(0);

    // Every user must belong to a company. Company.Users is the inverse collection.
    builder.HasOne(u => u.Company)
           .WithMany(a => a.Users)
           .HasForeignKey(a => a.CompanyId)
           .IsRequired();
  }

  private void ConfigureUserClaim(EntityTypeBuilder<IdentityUserClaim<Guid>> builder)
  {
    builder.ToTable("UserClaims");
  }


  private void ConfigureUserLogin(EntityTypeBuilder<IdentityUserLogin<Guid>> builder)
  {
    builder.ToTable("UserLogins");
  }

  private void ConfigureRoleClaim(EntityTypeBuilder<IdentityRoleClaim<Guid>> builder)
  {
    builder.ToTable("RoleClaims");
  }

  private void ConfigureUserRole(EntityTypeBuilder<UserRole> builder)
  {
    builder.ToTable("UserRoles");

    builder.HasOne(a => a.User)
           .WithMany(a => a.UserRoles)
           .HasForeignKey(a => a.UserId)
           .IsRequired();
           
    // WithMany() takes no argument because Role has no collection of its user-role rows, so this
    // link can only be navigated from UserRole.
    builder.HasOne(a => a.Role)
           .WithMany()
           .HasForeignKey(a => a.RoleId)
           .IsRequired();
  }

  private void ConfigureUserToken(EntityTypeBuilder<IdentityUserToken<Guid>> builder)
  {
    builder.ToTable("UserTokens");
  }
}
