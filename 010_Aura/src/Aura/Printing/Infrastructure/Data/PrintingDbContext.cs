/*
 * Maps the printing domain onto relational tables for EF Core. The domain covers print sources and
 * their groups, queued and archived jobs with their material consumption, printers and their
 * models, local copies of users and companies, and per-user, per-company and per-printer
 * statistics. OnModelCreating hands each entity type to one private configure method, which sets
 * its table, key, relationships, required columns and value conversions. Most tables hang off
 * MonolithCompanies through a required CompanyId, and many also off MonolithUsers, so those two
 * tables are the principals the rest of the schema depends on. Every date property configured here
 * is stored through DateTimeUtcToTicksConverter.
 */
using Aura.API.Contract;
using Aura.Printing.Domain.Entities;
using Aura.Util;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using System;
using System.Collections.Generic;

namespace Aura.Printing.Infrastructure.Data
{
    public class PrintingDbContext : DbContext
    {
        public PrintingDbContext(DbContextOptions<PrintingDbContext> options) 
            : base(options)
        {
           
        }

        /// <summary>
        /// Each DbSet exposes one entity type for queries. The SQL table names come from the
        /// ToTable calls below, not from these property names, except for the three stat tables
        /// whose ToTable uses nameof of their DbSet property.
        /// </summary>
        public DbSet<Source> Sources { get; set; }
        public DbSet<MaterialConsumptionArchive> MaterialConsumptionArchives { get; set; }
        public DbSet<MaterialConsumption> MaterialConsumptions { get; set; }
        public DbSet<SourceGroup> SourceGroups { get; set; }
        public DbSet<Job> Jobs { get; set; }
        public DbSet<JobArchieve> JobArchieves { get; set; }
        public DbSet<Printer> Printers { get; set; }
        public DbSet<PrinterModel> PrinterModels { get; set; }
        public DbSet<MonolithCompany> MonolithCompanies { get; set; }
        public DbSet<MonolithUser> MonolithUsers { get; set; }
        public DbSet<UserSetting> UserSettings { get; set; }
        public DbSet<UserStat> UserStats { get; set; }
        /// <summary>
        /// The property is spelled UserStatArchives, but ConfigureUserStatArchieves names the table
        /// UserStatArchieves. LINQ queries use the property name, while SQL and migrations see the
        /// table name.
        /// </summary>
        public DbSet<UserStatArchieve> UserStatArchives { get; set; }
        public DbSet<CompanyStat> CompanyStats { get; set; }
        public DbSet<PrinterStat> PrinterStats { get; set; }
        public DbSet<UserUnknownStat> UserUnknownStats { get; set; }
        /// <summary>
        /// This property name doubles as the table name through nameof in
        /// ConfigureMaterialConsumptionCompanyStats. Renaming it therefore renames the table in the
        /// model and needs a migration.
        /// </summary>
        public DbSet<MaterialConsumptionCompanyStat> MaterialConsumptionCompanyStats { get; set; }
        public DbSet<MaterialConsumptionPrinterStat> MaterialConsumptionPrinterStats { get; set; }
        public DbSet<TotalPrintTimeByWeekDayCompanyStat> TotalPrintTimeByWeekDayCompanyStats { get; set; }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // The base configuration runs first, so the fluent settings below are applied after it
            // and win where they overlap.
            base.OnModelCreating(modelBuilder);

            //---Production---//
            modelBuilder.Entity<Source>(ConfigureSources);
            modelBuilder.Entity<SourceGroup>(ConfigurePrintItemSourceGroups);
            modelBuilder.Entity<Job>(ConfigureJobs);
            modelBuilder.Entity<JobArchieve>(ConfigureJobArchieve);
            modelBuilder.Entity<MaterialConsumption>(ConfigureMaterialConsumptions);
            modelBuilder.Entity<MaterialConsumptionArchive>(ConfigureMaterialConsumptionArchives);
            modelBuilder.Entity<Printer>(ConfigurePrinters);
            modelBuilder.Entity<PrinterModel>(ConfigurePrinterModels);

            //---Users---//
            modelBuilder.Entity<MonolithUser>(ConfigureMonolithUsers);
            modelBuilder.Entity<MonolithCompany>(ConfigureMonolithCompanies);
            modelBuilder.Entity<UserSetting>(ConfigureUserSettings);

            //---Stats---//
            modelBuilder.Entity<UserStat>(ConfigureUserStats);
            modelBuilder.Entity<UserStatArchieve>(ConfigureUserStatArchieves);
            modelBuilder.Entity<CompanyStat>(ConfigureCompanyStats);
            modelBuilder.Entity<PrinterStat>(ConfigurePrinterStats);
            modelBuilder.Entity<UserUnknownStat>(ConfigureUserUnknownStats);
            modelBuilder.Entity<MaterialConsumptionCompanyStat>(ConfigureMaterialConsumptionCompanyStats);
            modelBuilder.Entity<MaterialConsumptionPrinterStat>(ConfigureMaterialConsumptionPrinterStats);
            modelBuilder.Entity<TotalPrintTimeByWeekDayCompanyStat>(ConfigureTotalPrintTimeByWeekDayCompanyStats);
        }

        private void ConfigureSources(EntityTypeBuilder<Source> builder)
        {
            builder.ToTable("Sources");

            builder.HasKey(a => a.Id);

            // A source must belong to a company and a user. Neither relationship has a navigation
            // property, so each exists only as a foreign key column and constraint. IsRequired
            // makes the key non-nullable, and by EF Core convention a required relationship
            // cascades deletes from the principal.
            builder.HasOne<MonolithCompany>()
                .WithMany()
                .HasForeignKey(a => a.CompanyId)
                .IsRequired();

            builder.HasOne<MonolithUser>()
                .WithMany()
                .HasForeignKey(a => a.UserId)
                .IsRequired();

            builder.Property(a => a.CodePath).IsRequired();

            builder.Property(a => a.ProjectPath);

            // TimeSpanToTicksConverter stores the duration as a 64-bit count of 100-nanosecond
            // ticks. For example, 1 h 30 min is 5,400 s × 10,000,000 = 54,000,000,000 ticks.
            builder.Property(a => a.PrintDuration)
            .HasConversion(new TimeSpanToTicksConverter());

            // HasConversion<long> fixes the provider type to long, so the column is an integer and
            // ordering by it follows the converted values rather than any text form.
            builder.Property(a => a.CreationDateTime).IsRequired().HasConversion<long>(new DateTimeUtcToTicksConverter());

            builder.Property(a => a.CodeFileName).IsRequired();

            // With a database default, EF leaves the column out of the INSERT when the property
            // still holds its CLR default, and the database fills it in. Since both defaults are
            // 0, the stored value is 0 either way.
            builder.Property(a => a.CodeFileSize).HasDefaultValue(0).IsRequired();

            builder.Property(a => a.ProjectFileSize).HasDefaultValue(0L);

            builder.Property(a => a.ProjectFileName);

            builder.Property(a => a.PrinterModel);

            // No IsRequired call is made here, so whether a source may exist without a group
            // follows the CLR type of GroupId. This relationship has navigations on both sides, so
            // Include(g => g.Sources) on a group fills its list.
            builder.HasOne(a => a.SourceGroup)
                .WithMany(a => a.Sources)
                .HasForeignKey(a => a.GroupId);

            // Each MaterialConsumption row is tied to exactly one source through a non-nullable
            // SourceId. With no back navigation on MaterialConsumption, the link is reachable only
            // from the Source side.
            builder.HasMany(a => a.MaterialConsumptions)
                .WithOne()
                .HasForeignKey(a => a.SourceId)
                .IsRequired();

            // Without the <long> type argument, the column's provider type is taken from the
            // converter itself.
            builder.Property(a => a.LastPrint).HasConversion(new DateTimeUtcToTicksConverter());
        }

        private void ConfigureMaterialConsumptions(EntityTypeBuilder<MaterialConsumption> builder)
        {
            builder.ToTable("MaterialConsumptions");

            // Consumption rows get their link to a source only from the relationship declared in
            // ConfigureSources. This method adds just the table, key and required columns.
            builder.HasKey(a => a.Id);

            builder.Property(a => a.ExtruderIndex).IsRequired();

            builder.Property(a => a.Count).IsRequired();
        }

        private void ConfigureMaterialConsumptionArchives(EntityTypeBuilder<MaterialConsumptionArchive> builder)
        {
            builder.ToTable("MaterialConsumptionArchives");

            builder.HasKey(a => a.Id);

            // Archived consumption rows attach to archived jobs through JobArchiveId, not to
            // sources. JobArchieve.MaterialConsumptions is the collection side. Optionality
            // follows the CLR type of JobArchiveId, since IsRequired is not called.
            builder.HasOne(a => a.JobArchieve)
                .WithMany(a => a.MaterialConsumptions)
                .HasForeignKey(a => a.JobArchiveId);
        }

        private void ConfigurePrintItemSourceGroups(EntityTypeBuilder<SourceGroup> builder)
        {
            builder.ToTable("SourceGroups");

            builder.HasKey(a => a.Id);

            builder.HasOne<MonolithCompany>()
                .WithMany()
                .HasForeignKey(a => a.CompanyId)
                .IsRequired();

            // Unlike Sources, this user relationship is not marked required, so whether a group
            // may lack an owner follows the CLR type of UserId.
            builder.HasOne<MonolithUser>()
                .WithMany()
                .HasForeignKey(a => a.UserId);

            // HasMaxLength(50) sets the column length only. EF Core does not check it before
            // saving, so a 51-character name is rejected or kept depending on the database
            // provider.
            builder.Property(a => a.Name)
                .IsRequired()
                .HasMaxLength(50);

            builder.Property(a => a.Description);

            builder.Property(a => a.CreationDateTime)
                .IsRequired()
                .HasConversion<long>(new DateTimeUtcToTicksConverter());

            // LastUpdated has no IsRequired call, unlike CreationDateTime just above.
            builder.Property(a => a.LastUpdated).HasConversion(new DateTimeUtcToTicksConverter());
        }

        private void ConfigureJobs(EntityTypeBuilder<Job> builder)
        {
            builder.ToTable("Jobs");

            builder.HasKey(a => a.Id);

            builder.HasOne<MonolithCompany>()
                .WithMany()
                .HasForeignKey(a => a.CompanyId)
                .IsRequired();

            // Jobs require a company, but the user relationship has no IsRequired, matching
            // SourceGroups rather than Sources.
            builder.HasOne<MonolithUser>()
                .WithMany()
                .HasForeignKey(a => a.UserId);

            builder.Property(a => a.Order);

            // The explicit default is null. Inserting a job with no local file name therefore
            // leaves the column null.
            builder.Property(a => a.LocalFilename).HasDefaultValue(default(string));

            builder.Property(a => a.ActualStartTime).HasConversion(new DateTimeUtcToTicksConverter());

            builder.Property(a => a.CreationDateTime)
                .IsRequired()
                .HasConversion<long>(new DateTimeUtcToTicksConverter());

            // A job points at its source through PrintJobSourceId with no collection on Source.
            // The key is not marked required here.
            builder.HasOne(a => a.Source)
                .WithMany()
                .HasForeignKey(a => a.PrintJobSourceId);

            // Every live job must belong to a printer. Printer.PrintJobs lists these rows, while
            // archived jobs appear in Printer.ArchieveJobs, configured in ConfigureJobArchieve.
            builder.HasOne(a => a.Printer)
                .WithMany(a => a.PrintJobs)
                .HasForeignKey(a => a.PrinterId)
                .IsRequired();
        }

        private void ConfigureJobArchieve(EntityTypeBuilder<JobArchieve> builder)
        {
            builder.ToTable("JobArchieves");

            builder.HasKey(a => a.Id);

            builder.HasOne<MonolithCompany>()
                .WithMany()
                .HasForeignKey(a => a.CompanyId)
                .IsRequired();

            // SourceId and UserId are configured only as nullable columns defaulting to null. No
            // relationship is declared here, so no constraint ties them to Sources or
            // MonolithUsers rows.
            builder.Property(a => a.SourceId).HasDefaultValue(default(Guid?));
            builder.Property(a => a.UserId).HasDefaultValue(default(Guid?));
            builder.Property(a => a.LocalFilename).HasDefaultValue(default(string));

            builder.Property(a => a.CreationDateTime)
                .IsRequired()
                .HasConversion<long>(new DateTimeUtcToTicksConverter());

            builder.Property(a => a.ActualStartTime).HasConversion(new DateTimeUtcToTicksConverter());
            builder.Property(a => a.EndTime).HasConversion(new DateTimeUtcToTicksConverter());
            // EndStatus is stored as its member name text and read back with Enum.Parse, which is
            // case-sensitive by default. Text that matches no member throws ArgumentException on
            // read, so renaming a member breaks reading rows written under the old name.
            builder.Property(a => a.EndStatus).HasConversion(a => a.ToString(), a => (EndStatus)Enum.Parse(typeof(EndStatus), a));

            // Archived jobs keep a required printer link, so a printer row must still exist for
            // each archive row that points at it.
            builder.HasOne(a => a.Printer)
                .WithMany(a => a.ArchieveJobs)
                .HasForeignKey(a => a.PrinterId)
                .IsRequired();
        }

        private void ConfigurePrinters(EntityTypeBuilder<Printer> builder)
        {
            builder.ToTable("Printers");

            builder.HasKey(a => a.Id);

            // A printer needs a company, a user and a model, and all three keys are non-nullable.
            builder.HasOne<MonolithCompany>()
                .WithMany()
                .HasForeignKey(a => a.CompanyId)
                .IsRequired();

            builder.HasOne<MonolithUser>()
                .WithMany()
                .HasForeignKey(a => a.UserId)
                .IsRequired();

            builder.Property(a => a.Name);

            builder.Property(a => a.Description);

            builder.Property(a => a.SerialNumber);

            builder.Property(a => a.HardwareVersion);

            builder.Property(a => a.FirmwareVersion);

            builder.Property(a => a.FirmwareType);

            // This date property is called CreationDate, while Sources, SourceGroups and Jobs use
            // CreationDateTime. Queries must use the name of each entity.
            builder.Property(a => a.CreationDate)
                .IsRequired()
                .HasConversion<long>(new DateTimeUtcToTicksConverter());

            // PrinterModel has no collection of printers, so the link is navigable only from
            // Printer. Because it is required, deleting a model cascades to its printers by EF
            // Core convention.
            builder.HasOne(a => a.PrinterModel)
                .WithMany()
                .HasForeignKey(a => a.PrinterModelId)
                .IsRequired();
        }

        private void ConfigurePrinterModels(EntityTypeBuilder<PrinterModel> builder)
        {
            builder.ToTable("PrinterModels");

            builder.HasKey(a => a.Id);

            builder.Property(a => a.Name).IsRequired();

            builder.Property(a => a.ExtruderDiameterM).IsRequired();

            // HasData seed rows must carry explicit keys, because migrations match seed rows by
            // key. Changing one of these Guids makes the next migration delete the old row and
            // insert a new one instead of updating it.
            builder.HasData(new List<PrinterModel>
            {
                new PrinterModel(Guid.Parse("3dd2cf48-5cad-43b6-8f18-271ac2590300"), "Composer A4") { ExtruderDiameterM = 0.00175 },
                new PrinterModel(Guid.Parse("7f1f71a5-7188-407e-b495-c4d133681d85"), "Composer A3") { ExtruderDiameterM = 0.00175 },
            });
        }

        private void ConfigureMonolithUsers(EntityTypeBuilder<MonolithUser> builder)
        {
            builder.ToTable("MonolithUsers");

            builder.HasKey(a => a.Id);

            // User ids are stored as lowercase text, not as a native Guid column. Every foreign
            // key to MonolithUsers must use the same text form, or joins will not match.
            // Guid.Parse accepts either case on read, but rows written by other tools in upper
            // case would not equal the keys EF writes. Ids come from the identity store, never
            // generated here: an update of the local user's empty Guid stays an update.
            builder.Property(a => a.Id)
            .HasConversion(
                guid => guid.ToString().ToLower(),
                text => Guid.Parse(text))
            .ValueGeneratedNever();

            // Each user belongs to exactly one company, and MonolithCompany.Users lists them. This
            // is the only navigation pair between users and companies configured here.
            builder.HasOne(a => a.MonolithCompany)
            .WithMany(a => a.Users)
            .HasForeignKey(a => a.CompanyId)
            .IsRequired();

            // Email is the only required text column on users. The remaining user columns may be
            // null.
            builder.Property(a => a.Email).IsRequired();
            builder.Property(a => a.Token);
            builder.Property(a => a.RefreshToken);

            builder.Property(a => a.FirstName);
            builder.Property(a => a.SecondName);
            builder.Property(a => a.CloudUserId);

            builder.Property(a => a.RoleLevel);
        }

        private void ConfigureMonolithCompanies(EntityTypeBuilder<MonolithCompany> builder)
        {
            builder.ToTable("MonolithCompanies");

            builder.HasKey(a => a.Id);

            // Company ids are stored in the same lowercase text form as user ids above.
            // Guid.ToString() gives the hyphenated 36-character form, and any text Guid.Parse
            // accepts reads back to the same Guid.
            builder.Property(a => a.Id)
                .HasConversion(
                    guid => guid.ToString().ToLower(),
                    text => Guid.Parse(text));

            builder.Property(a => a.Name);
        }

        private void ConfigureUserStats(EntityTypeBuilder<UserStat> builder)
        {
            builder.ToTable("UserStats");

            builder.HasKey(a => a.Id);

            // User statistics require both a user and a company, and neither relationship has a
            // navigation property.
            builder.HasOne<MonolithUser>()
                .WithMany()
                .HasForeignKey(a => a.UserId)
                .IsRequired();

            builder.HasOne<MonolithCompany>()
                .WithMany()
                .HasForeignKey(a => a.CompanyId)
                .IsRequired();

            // The week, month, year and whole counters are separate stored columns. The database
            // does not derive one from another, so whatever writes them must set each one.
            builder.Property(a => a.JobCountWeek).IsRequired();

            builder.Property(a => a.JobCountMonth).IsRequired();

            builder.Property(a => a.JobCountYear).IsRequired();

            builder.Property(a => a.JobCountWhole).IsRequired();

            builder.Property(a => a.SourceCount).IsRequired();

            builder.Property(a => a.PrintTimeWeekS).IsRequired();

            builder.Property(a => a.PrintTimeMonthS).IsRequired();

            builder.Property(a => a.PrintTimeYearS).IsRequired();

            builder.Property(a => a.PrintTimeWholeS).IsRequired();

            // The 0.0 defaults apply when EF omits the column on insert because the property still
            // holds 0.
            builder.Property(a => a.PlasticConsumedGr).HasDefaultValue(0.0).IsRequired();

            builder.Property(a => a.CompositeConsumedM).HasDefaultValue(0.0).IsRequired();
        }

        private void ConfigureUserSettings(EntityTypeBuilder<UserSetting> builder)
        {
            builder.ToTable("UserSettings");

            builder.HasKey(a => a.Id);

            // Settings rows are tied to a user and a company through required keys. No unique
            // index is configured, so nothing here limits a user to one settings row.
            builder.HasOne<MonolithUser>()
                .WithMany()
                .HasForeignKey(a => a.UserId)
                .IsRequired();

            builder.HasOne<MonolithCompany>()
                .WithMany()
                .HasForeignKey(a => a.CompanyId)
                .IsRequired();

            builder.Property(a => a.IsGuide).IsRequired();

            builder.Property(a => a.OperateMode).IsRequired();
        }

        private void ConfigureUserStatArchieves(EntityTypeBuilder<UserStatArchieve> builder)
        {
            builder.ToTable("UserStatArchieves");

            builder.HasKey(a => a.Id);

            // UserId is a plain required column with no relationship to MonolithUsers, unlike
            // UserStats. Only the company link is a foreign key.
            builder.Property(a => a.UserId).IsRequired();

            builder.HasOne<MonolithCompany>()
                .WithMany()
                .HasForeignKey(a => a.CompanyId)
                .IsRequired();

            // Archived user statistics keep only the whole-period job count, print time and
            // material totals, without the week, month and year columns.
            builder.Property(a => a.JobCountWhole).IsRequired();

            builder.Property(a => a.PrintTimeWholeS).IsRequired();

            builder.Property(a => a.PlasticConsumedGr).HasDefaultValue(0.0).IsRequired();

            builder.Property(a => a.CompositeConsumedM).HasDefaultValue(0.0).IsRequired();
        }

        private void ConfigureCompanyStats(EntityTypeBuilder<CompanyStat> builder)
        {
            builder.ToTable("CompanyStats");

            builder.HasKey(a => a.Id);

            builder.HasOne<MonolithCompany>()
                .WithMany()
                .HasForeignKey(a => a.CompanyId)
                .IsRequired();

            builder.Property(a => a.JobCountWeek).IsRequired();

            builder.Property(a => a.JobCountMonth).IsRequired();

            builder.Property(a => a.JobCountYear).IsRequired();

            builder.Property(a => a.JobCountWhole).IsRequired();

            builder.Property(a => a.SourceCount).IsRequired();

            builder.Property(a => a.PrintTimeWeekS).IsRequired();

            builder.Property(a => a.PrintTimeMonthS).IsRequired();

            builder.Property(a => a.PrintTimeYearS).IsRequired();

            builder.Property(a => a.PrintTimeWholeS).IsRequired();

            builder.Property(a => a.PlasticConsumedGr).HasDefaultValue(0.0).IsRequired();

            builder.Property(a => a.CompositeConsumedM).HasDefaultValue(0.0).IsRequired();

            // CompanyStats adds WorkloadAvg and the users and printers counts on top of the
            // counters shared with UserStats.
            builder.Property(a => a.WorkloadAvg).IsRequired();

            builder.Property(a => a.UsersCount).HasDefaultValue(0).IsRequired();

            builder.Property(a => a.PrintersCount).HasDefaultValue(0).IsRequired();
        }

        private void ConfigurePrinterStats(EntityTypeBuilder<PrinterStat> builder)
        {
            builder.ToTable("PrinterStats");

            builder.HasKey(a => a.Id);

            // Printer statistics point at a printer through a required PrinterId with no
            // navigation. By convention, deleting the printer cascades to its stat rows.
            builder.HasOne<Printer>()
                .WithMany()
                .HasForeignKey(a => a.PrinterId)
                .IsRequired();

            builder.HasOne<MonolithCompany>()
                .WithMany()
                .HasForeignKey(a => a.CompanyId)
                .IsRequired();

            builder.Property(a => a.JobCountWeek).IsRequired();

            builder.Property(a => a.JobCountMonth).IsRequired();

            builder.Property(a => a.JobCountYear).IsRequired();

            builder.Property(a => a.JobCountWhole).IsRequired();

            builder.Property(a => a.PrintTimeWeekS).IsRequired();

            builder.Property(a => a.PrintTimeMonthS).IsRequired();

            builder.Property(a => a.PrintTimeYearS).IsRequired();

            builder.Property(a => a.PrintTimeWholeS).IsRequired();

            builder.Property(a => a.PlasticConsumedGr).HasDefaultValue(0.0).IsRequired();

            builder.Property(a => a.CompositeConsumedM).HasDefaultValue(0.0).IsRequired();

            // PrinterStats is the only statistics table here with its own creation date column.
            builder.Property(a => a.CreationDate).IsRequired().HasConversion<long>(new DateTimeUtcToTicksConverter());

            builder.Property(a => a.WorkloadAvg).IsRequired();
        }

        private void ConfigureUserUnknownStats(EntityTypeBuilder<UserUnknownStat> builder)
        {
            builder.ToTable("UserUnknownStats");

            builder.HasKey(a => a.Id);

            // Unknown-user statistics are keyed to a company only, and no user column is
            // configured for them.
            builder.HasOne<MonolithCompany>()
                .WithMany()
                .HasForeignKey(a => a.CompanyId)
                .IsRequired();

            builder.Property(a => a.JobCountWeek).IsRequired();

            builder.Property(a => a.JobCountMonth).IsRequired();

            builder.Property(a => a.JobCountYear).IsRequired();

            builder.Property(a => a.JobCountWhole).IsRequired();

            builder.Property(a => a.PrintTimeWeekS).IsRequired();

            builder.Property(a => a.PrintTimeMonthS).IsRequired();

            builder.Property(a => a.PrintTimeYearS).IsRequired();

            builder.Property(a => a.PrintTimeWholeS).IsRequired();

            builder.Property(a => a.PlasticConsumedGr).HasDefaultValue(0.0).IsRequired();

            builder.Property(a => a.CompositeConsumedM).HasDefaultValue(0.0).IsRequired();
        }

        private void ConfigureMaterialConsumptionCompanyStats(EntityTypeBuilder<MaterialConsumptionCompanyStat> builder)
        {
            builder.ToTable(nameof(MaterialConsumptionCompanyStats));

            builder.HasKey(a => a.Id);

            // Company is a navigation on the stat, but with WithMany() and no collection, so a
            // company may have any number of these rows.
            builder.HasOne(a => a.Company)
                .WithMany()
                .HasForeignKey(a => a.CompanyId)
                .IsRequired();
        }

        private void ConfigureMaterialConsumptionPrinterStats(EntityTypeBuilder<MaterialConsumptionPrinterStat> builder)
        {
            builder.ToTable(nameof(MaterialConsumptionPrinterStats));

            builder.HasKey(a => a.Id);

            // Both the printer and the company are required, and each is navigable from the stat
            // only.
            builder.HasOne(a => a.Printer)
                .WithMany()
                .HasForeignKey(a => a.PrinterId)
                .IsRequired();

            builder.HasOne(a => a.Company)
                .WithMany()
                .HasForeignKey(a => a.CompanyId)
                .IsRequired();
        }

        private void ConfigureTotalPrintTimeByWeekDayCompanyStats(EntityTypeBuilder<TotalPrintTimeByWeekDayCompanyStat> builder)
        {
            builder.ToTable(nameof(TotalPrintTimeByWeekDayCompanyStats));

            builder.HasKey(a => a.Id);

            // WithOne makes this a one-to-one link, and
            // HasForeignKey<TotalPrintTimeByWeekDayCompanyStat> makes the stat the dependent side.
            // EF adds a unique index on CompanyId, so saving a second row for the same company
            // fails.
            builder.HasOne(a => a.Company)
                .WithOne()
                .HasForeignKey<TotalPrintTimeByWeekDayCompanyStat>(a => a.CompanyId)
                .IsRequired();
        }
    }
}
