/*
 * Copies default settings from the Aura database into the monolith database, scoped per company
 * and per user. EnsureDefaultsAsync reads each Aura source table, converts every row into a scoped
 * entity through a per-type converter, and bulk upserts the results into MonolithDbContext, one
 * entity type at a time. Printers are written before slots, extruders and setting sets, and slots
 * before slot extruder materials, because the stored Keys of the earlier rows are read back to
 * link the later ones. EnsureUserDefaultsAsync instead copies a company's stored rows into one
 * user's scope, then points each new row at the Key of its parent in that same scope.
 */
using Aura.API.Contract;
using Aura.DB.DbContext;
using Aura.Models.Entities;
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Entitites;
using Aura.Monolith.Domain.Hub;
using Aura.Monolith.Domain.Services.SettingServices;
using Aura.Monolith.Infrastructure.Data;
using Aura.Printing.Domain.Entities;
using Aura.Printing.Infrastructure.Data;
using EFCore.BulkExtensions;
using Microsoft.EntityFrameworkCore;
using NLog;

namespace Aura.Monolith.Infrastructure.Services;

/// <summary>
/// Reads settings and ids from the Aura and printing contexts and writes every scoped copy through
/// the monolith context.
/// </summary>
public class DefaultSettingService : IDefaultSettingService
{
    private readonly ISettingsHubService _hubService;
    /// <summary>
    /// Target of every upsert and of the foreign key updates in EnsureUserDefaultsAsync.
    /// </summary>
    private readonly MonolithDbContext _monolithDbContext;
    /// <summary>
    /// Source of the company ids and of the user-to-company pairs.
    /// </summary>
    private readonly PrintingDbContext _printingDbContext;
    /// <summary>
    /// Source of the default setting rows that are copied into each scope.
    /// </summary>
    private readonly AuraDbContext _auraDbContext;

    /// <summary>
    /// Leaves every field unassigned; only derived types can call it.
    /// </summary>
    protected DefaultSettingService()
    {
    }

    public DefaultSettingService(ISettingsHubService hubService, MonolithDbContext monolithDbContext, PrintingDbContext printingDbContext, AuraDbContext auraDbContext)
    {
        _hubService = hubService;
        _monolithDbContext = monolithDbContext;
        _printingDbContext = printingDbContext;
        _auraDbContext = auraDbContext;
    }

    /// <summary>
    /// Runs the defaults copy for every company known to the printing database.
    /// </summary>
    public async Task EnsureDefaultsAsync()
    {
        // Loads only the Id column, so the whole company table is not read.
        var companyIds = await _printingDbContext.MonolithCompanies.Select(a => a.Id).ToListAsync();
        await EnsureDefaultsAsync(companyIds.ToArray());
    }

    /// <summary>
    /// Upserts company-scoped copies of every default setting type for the given companies, and
    /// user-scoped copies as well when more than one company is passed. Each section waits for the
    /// one before it, because later converters look up Keys stored by earlier sections.
    /// </summary>
    protected async Task EnsureDefaultsAsync(params Guid[] companyIds)
    {
        // With no companies, nothing is logged or written.
        if (companyIds.Length == 0) return;
        // Every later log line from this call carries numCompanies.
        var logger = LogManager.GetCurrentClassLogger().WithProperty("numCompanies", companyIds.Length);
        logger.Info("Ensuring default settings for companies {companyIds}...", companyIds);

        #region Local Functions

        // Shared by every setting type: loads one Aura table, fans each row out into scoped
        // copies, and bulk upserts them. The converter receives the source row and the ScopedId of
        // its copy, so it can also resolve Keys of parents already stored in that scope.
        async Task UpsertSettingsAsync<TAura2, TAura3>(DbSet<TAura2> sourceSet, 
            Func<TAura2, ScopedId, TAura3> converter, 
            List<string>? propertiesToExcludeOnUpdate = null)
            where TAura2 : class, ISetting
            where TAura3 : class, IScopedEntity
        {
            // The whole source table is loaded. AsNoTracking is used because the rows only serve
            // as templates and are never saved back.
            var auraEntities = await sourceSet.AsNoTracking().ToListAsync();

            // Holds the company-scoped copies first, then any user-scoped ones.
            var entities = new List<TAura3>();
            // Adds one copy per company per source row. Each copy keeps the source Id and has no
            // user, so the same Id can appear once in every scope.
            entities.AddRange(companyIds.SelectMany(companyId =>
                auraEntities.Select(a => converter(a,
                    new ScopedId(a.Id, companyId, null)))));

            //include User settings for all users of given companies as well
            if (companyIds.Length > 1)
            {
                //get all users of companyIds
                var users = await _printingDbContext.MonolithUsers.Select(a => new { userId = a.Id, companyId = a.CompanyId }).ToListAsync();

                // Groups the users into a company-to-user-ids dictionary, so each user's copies
                // get that user's company.
                var dict = users.GroupBy(a => a.companyId).ToDictionary(a => a.Key,
                    a => a.Select(b => b.userId).ToList());
                // Because logger is the enclosing method's variable, this reassignment also adds
                // numUsers to the log lines of every later section and to the final one.
                logger = logger.WithProperty("numUsers", users.Count);
                
                // Adds one copy of every source row per user, scoped to (company, user). For
                // example, 2 companies, 3 source rows and 4 returned users give 2×3 + 4×3 = 18
                // entities.
                entities.AddRange(dict.SelectMany(pair =>
                    pair.Value.SelectMany(userId => 
                        auraEntities.Select(a => 
                            converter(a,new ScopedId(a.Id, pair.Key, userId))))));
            }

            // Logs both counts, so the fan-out factor can be read from the log.
            logger.Info("Upserting settings {type}: {numAuraEntities} Aura2 entities -> {numEntities} Aura3 entities...",
                typeof(TAura3).Name,
                auraEntities.Count,
                entities.Count);

            // Rows that match an existing row on CompanyId, UserId, ProjectId and Id are updated,
            // and the rest are inserted, so running this again does not add duplicates. On update,
            // the listed excluded properties keep their stored values, so they are set only when a
            // row is first inserted.
            var bulkConfig = new BulkConfig
            {
                UpdateByProperties = ["CompanyId", "UserId", "ProjectId", "Id"],
                PropertiesToExcludeOnUpdate = propertiesToExcludeOnUpdate,
                BatchSize = 1000
            };

            // Writes straight to the database in batches of 1000, without going through the
            // context's change tracking.
            await _monolithDbContext.BulkInsertOrUpdateAsync(entities, bulkConfig);
            logger.Info("Done upserting settings {type}", typeof(TAura3).Name);
        }

        #endregion

        #region Plastics

        // Plastics, composites and profiles come first. Their converters need only the source row
        // and its scoped id.
        await UpsertSettingsAsync(
            sourceSet: _auraDbContext.Plastics,
            converter: (auraPlastic, id) =>
                Monolith.Domain.Entities.Plastic.FromAuraModel(id, auraPlastic),
            propertiesToExcludeOnUpdate: Aura.Models.Entities.Plastic.OverPropertyNames
        );

        #endregion

        #region Composites

        await UpsertSettingsAsync(
            sourceSet: _auraDbContext.Composites,
            converter: (auraComposite, id) =>
                Monolith.Domain.Entities.Composite.FromAuraModel(id, auraComposite),
            propertiesToExcludeOnUpdate: Aura.Models.Entities.Composite.OverPropertyNames
        );

        #endregion

        #region Profiles

        // The scoped id keeps the Aura profile Id, because profile materials and setting sets
        // refer to profiles by that Id.
        await UpsertSettingsAsync(
            sourceSet: _auraDbContext.Profiles,
            converter: (auraProfile, id) =>
                Monolith.Domain.Entities.Profile.FromAuraModel(id, auraProfile),
            propertiesToExcludeOnUpdate: Aura.Models.Entities.Profile.OverPropertyNames
        );

        #endregion

        #region Printer

        //PrinterProperties
        await UpsertSettingsAsync(
            sourceSet: _auraDbContext.Printers,
            converter: (auraPrinter, id) =>
                Monolith.Domain.Entities.PrinterProperties.FromAuraModel(id, auraPrinter),
            propertiesToExcludeOnUpdate: Aura.Models.Entities.Printer.OverPropertyNames
        );

        #endregion

        // The rows below point at their printer (and slot) by Key; the stored printers and slots of
        // each scope give it, so the copies are linked as they are inserted.
        var printerKeys = await _monolithDbContext.PrinterProperties.Where(a => a.ProjectId == null && companyIds.Contains(a.CompanyId))
            .ToDictionaryAsync(a => (a.Id, a.CompanyId, a.UserId), a => a.Key);

        #region Slots

        //Slots
        await UpsertSettingsAsync(
            sourceSet: _auraDbContext.Slots,
            converter: (auraSlot, id) =>
                Monolith.Domain.Entities.Slot.FromAuraModel(id, auraSlot, printerKeys[(auraSlot.PrinterId, id.CompanyId, id.UserId)]),
            propertiesToExcludeOnUpdate: Aura.Models.Entities.Slot.OverPropertyNames
        );

        #endregion

        #region Extruder

        //ExtruderP
        await UpsertSettingsAsync(
            sourceSet: _auraDbContext.ExtruderPs,
            converter: (auraExtruderP, id) =>
                Monolith.Domain.Entities.ExtruderP.FromAuraModel(id, auraExtruderP, printerKeys[(auraExtruderP.PrinterId, id.CompanyId, id.UserId)]),
            propertiesToExcludeOnUpdate: Aura.Models.Entities.ExtruderP.OverPropertyNames
        );

        //ExtruderC
        await UpsertSettingsAsync(
            sourceSet: _auraDbContext.ExtruderCs,
            converter: (auraExtruderC, id) =>
                Monolith.Domain.Entities.ExtruderC.FromAuraModel(id, auraExtruderC, printerKeys[(auraExtruderC.PrinterId, id.CompanyId, id.UserId)]),
            propertiesToExcludeOnUpdate: Aura.Models.Entities.ExtruderC.OverPropertyNames
        );

        #endregion

        #region ProfileMaterial

        //ProfileMaterials
        await UpsertSettingsAsync(
            sourceSet: _auraDbContext.ProfileMaterials,
            converter: (auraPM, id) =>
                Monolith.Domain.Entities.ProfileMaterial.Create(id, auraPM.ProfileId, auraPM.PlasticId, auraPM.CompositeId, 0));

        #endregion

        #region SlotExtruderMaterial

        // Read after the slots upsert, so it holds the Keys of the slot rows that were just
        // stored. Indexing it with a slot that is missing from a scope throws
        // KeyNotFoundException.
        var slotKeys = await _monolithDbContext.Slots.Where(a => a.ProjectId == null && companyIds.Contains(a.CompanyId))
            .ToDictionaryAsync(a => (a.Id, a.CompanyId, a.UserId), a => a.Key);

        //SlotExtruderMaterial
        await UpsertSettingsAsync(
            sourceSet: _auraDbContext.SlotExtruderMaterials,
            converter: (auraSE, id) =>
                Monolith.Domain.Entitites.SlotExtruderMaterialEntity.Create(id, auraSE.PlasticId, auraSE.CompositeId, auraSE.ExtruderCId, auraSE.ExtruderPId, auraSE.SlotId, null, slotKeys[(auraSE.SlotId, id.CompanyId, id.UserId)])
        );

        #endregion

        #region SettingSet

        //SettingSet
        await UpsertSettingsAsync(
            sourceSet: _auraDbContext.SettingSets,
            converter: (auraSS, id) =>
                Monolith.Domain.Entitites.SettingSet.Create(id, auraSS.PrinterId, printerKeys[(auraSS.PrinterId, id.CompanyId, id.UserId)], auraSS.ProfileId, null, auraSS.Inset0SemId,
                    auraSS.InsetXPSemId, auraSS.InfillPSemId, auraSS.InfillPCellularSemId, auraSS.SupportSemId,
                    auraSS.SupportInterfaceSemId, auraSS.BrimSemId, auraSS.SkirtSemId, auraSS.InsetXFSemId,
                    auraSS.InfillFSemId));

        #endregion

        // Reached only after every section has finished in order.
        logger.Info("Done ensuring defaults");
    }

    /// <summary>
    /// Passes a single id, so the user branch inside the upsert is skipped and only company-scoped
    /// rows are written.
    /// </summary>
    public Task EnsureCompanyDefaultsAsync(Guid companyId) => EnsureDefaultsAsync(companyId);

    /// <summary>
    /// Gives one user a copy of the company's defaults. First it upserts user-scoped copies of the
    /// company rows (rows with no user and no project), then it rewires each copy's parent Key to
    /// the parent row in the user's own scope.
    /// </summary>
    public async Task EnsureUserDefaultsAsync(Guid companyId, Guid userId)
    {
        // Log lines from this call carry the company and user ids.
        var logger = LogManager.GetCurrentClassLogger().WithProperty("companyId", companyId).WithProperty("userId", userId);
        logger.Info("Ensuring user default settings...");

        #region Local Functions

        // The template rows come from the monolith database rather than Aura, so any values the
        // company already holds are carried over to the user.
        async Task UpsertSettingsAsync<T>(Func<T, T> converter, List<string>? propertiesToExcludeOnUpdate = null) where T : class, IScopedEntity
        {
            // Only company-level rows qualify: user and project must both be null. A company with
            // none of a type produces an empty list for it.
            var entities = (await _monolithDbContext.Set<T>().Where(a => 
                    a.CompanyId == companyId && 
                    a.UserId == null && a.ProjectId == null).AsNoTracking().ToListAsync())
                .Select(a => converter(a)).ToList();

            // Reports the type name and the number of copies for this user.
            logger.Info("Upserting settings {type}/{numEntities} for user...", typeof(T).Name, entities.Count);

            // Uses the same match columns and excluded properties as the company upsert, so
            // repeating the call for the same user updates that user's rows instead of duplicating
            // them.
            var bulkConfig = new BulkConfig
            {
                UpdateByProperties = ["CompanyId", "UserId", "ProjectId", "Id"],
                PropertiesToExcludeOnUpdate = propertiesToExcludeOnUpdate,
                BatchSize = 1000
            };

            // Bulk upsert straight to the database, in batches of 1000.
            await _monolithDbContext.BulkInsertOrUpdateAsync(entities, bulkConfig);
            logger.Info("Done upserting settings {type}", typeof(T).Name);
        }

        #endregion

        #region Plastics

        // Each converter keeps the row Id and moves the copy to (companyId, userId). For slots,
        // extruders and setting sets, it passes the company row's PrinterId and PrinterKey, which
        // the foreign key section below replaces.
        await UpsertSettingsAsync<Monolith.Domain.Entities.Plastic>(
            converter: a => a.DeepCopy(new ScopedId(a.Id, companyId, userId)),
            propertiesToExcludeOnUpdate: Aura.Models.Entities.Plastic.OverPropertyNames
        );

        #endregion

        #region Composites

        await UpsertSettingsAsync<Monolith.Domain.Entities.Composite>(
            converter: a => a.DeepCopy(new ScopedId(a.Id, companyId, userId)),
            propertiesToExcludeOnUpdate: Aura.Models.Entities.Composite.OverPropertyNames
        );

        #endregion

        #region Profiles

        await UpsertSettingsAsync<Monolith.Domain.Entities.Profile>(
            converter: a => a.DeepCopy(new ScopedId(a.Id, companyId, userId)),
            propertiesToExcludeOnUpdate: Aura.Models.Entities.Profile.OverPropertyNames
        );

        #endregion

        #region Printer

        //PrinterProperties
        await UpsertSettingsAsync<Monolith.Domain.Entities.PrinterProperties>(
            converter: a => a.DeepCopy(new ScopedId(a.Id, companyId, userId)),
            propertiesToExcludeOnUpdate: Aura.Models.Entities.Printer.OverPropertyNames
        );

        #endregion

        #region Slots

        //Slots
        await UpsertSettingsAsync<Monolith.Domain.Entities.Slot>(
            converter: a => a.DeepCopy(new ScopedId(a.Id, companyId, userId), a.PrinterId, a.PrinterKey),
            propertiesToExcludeOnUpdate: Aura.Models.Entities.Slot.OverPropertyNames
        );

        #endregion

        #region Extruder

        //ExtruderP
        await UpsertSettingsAsync<Monolith.Domain.Entities.ExtruderP>(
            converter: a => a.DeepCopy(new ScopedId(a.Id, companyId, userId), a.PrinterId, a.PrinterKey),
            propertiesToExcludeOnUpdate: Aura.Models.Entities.ExtruderP.OverPropertyNames
        );

        //ExtruderC
        await UpsertSettingsAsync<Monolith.Domain.Entities.ExtruderC>(
            converter: a => a.DeepCopy(new ScopedId(a.Id, companyId, userId), a.PrinterId, a.PrinterKey),
            propertiesToExcludeOnUpdate: Aura.Models.Entities.ExtruderC.OverPropertyNames
        );

        #endregion

        #region ProfileMaterial

        //ProfileMaterials
        await UpsertSettingsAsync<Monolith.Domain.Entities.ProfileMaterial>(
            converter: a => Monolith.Domain.Entities.ProfileMaterial.Create(new ScopedId(a.Id, companyId, userId), 
                a.ProfileId, a.PlasticId, a.CompositeId, a.ProfileGroupKey));

        #endregion

        #region SlotExtruderMaterial

        //SlotExtruderMaterial
        await UpsertSettingsAsync<Monolith.Domain.Entitites.SlotExtruderMaterialEntity>(
            converter: a => Monolith.Domain.Entitites.SlotExtruderMaterialEntity.Create(new ScopedId(a.Id, companyId, userId), 
                a.PlasticId, a.CompositeId, a.ExtruderCId, a.ExtruderPId, a.SlotId, a.PrinterId, a.SlotKey)
        );

        #endregion

        #region SettingSet

        //SettingSet
        await UpsertSettingsAsync<Monolith.Domain.Entitites.SettingSet>(
            converter: a => Monolith.Domain.Entitites.SettingSet.Create(new ScopedId(a.Id, companyId, userId), a.PrinterId, a.PrinterKey, a.ProfileId, a.ProfileGroupId,
                a.Inset0SemId, a.InsetXPSemId, a.InfillPSemId, a.InfillPCellularSemId, a.SupportSemId,
                a.SupportInterfaceSemId, a.BrimSemId, a.SkirtSemId, a.InsetXFSemId, a.InfillFSemId)
        );

        #endregion

        // At this point the user copies exist, but their Key references still hold the values
        // copied from the company rows.
        logger.Info("First Done ensuring user defaults");

        #region Foreign Key Setup

        //set default slot -> printer key relations
        var slots = await _monolithDbContext.Slots.Where(a =>
            a.CompanyId == companyId && a.UserId == userId && a.ProjectId == null).ToListAsync();
        // Loads the slots just stored for this user outside any project, and repoints each one at
        // its printer in the same scope.
        if (slots is not null)
        {
            foreach (var slot in slots!)
            {
                // Same printer Id, but in this user's scope, so the matching user copy of the
                // printer is found.
                var id = new ScopedId(slot.PrinterId, companyId, userId);
                // Builds the filter from the scoped id and takes the first matching printer row.
                var printer = await _monolithDbContext.PrinterProperties.Where(id.ToEqualityExpression<Monolith.Domain.Entities.PrinterProperties>()).FirstOrDefaultAsync();
                // Replaces the company printer's Key with the Key of the user's printer.
                slot.PrinterKey = printer.Key;
                _monolithDbContext.Slots.Update(slot);
                // Saves after each row, one round trip per slot.
                await _monolithDbContext.SaveChangesAsync();
            }
        }

        //set default extruderC -> printer key relations
        var extruderCs = await _monolithDbContext.ExtruderCs.Where(a =>
            a.CompanyId == companyId && a.UserId == userId && a.ProjectId == null).ToListAsync();
        // The same re-linking as for slots, done here for ExtruderC rows.
        if (extruderCs is not null)
        {
            foreach (var extruder in extruderCs)
            {
                var id = new ScopedId(extruder.PrinterId, companyId, userId);
                var printer = await _monolithDbContext.PrinterProperties.Where(id.ToEqualityExpression<Monolith.Domain.Entities.PrinterProperties>()).FirstOrDefaultAsync();
                extruder.PrinterKey = printer.Key;
                _monolithDbContext.ExtruderCs.Update(extruder);
                await _monolithDbContext.SaveChangesAsync();
            }
        }
        
        //set default extruderP -> printer key relations
        var extruderPs = await _monolithDbContext.ExtruderPs.Where(a =>
            a.CompanyId == companyId && a.UserId == userId && a.ProjectId == null).ToListAsync();
        // The same re-linking again, for ExtruderP rows.
        if (extruderPs is not null)
        {
            foreach (var extruder in extruderPs)
            {
                var id = new ScopedId(extruder.PrinterId, companyId, userId);
                var printer = await _monolithDbContext.PrinterProperties.Where(id.ToEqualityExpression<Monolith.Domain.Entities.PrinterProperties>()).FirstOrDefaultAsync();
                extruder.PrinterKey = printer.Key;
                _monolithDbContext.ExtruderPs.Update(extruder);
                await _monolithDbContext.SaveChangesAsync();
            }
        }
        
        //set profileMaterial -> profile key relations
        var profileMaterials = await _monolithDbContext.ProfileMaterials.Where(a =>
            a.CompanyId == companyId && a.UserId == userId && a.ProjectId == null).ToListAsync();
        // Profile materials get ProfileGroupKey from the Key of the same-Id profile in the user's
        // scope.
        if (profileMaterials is not null)
        {
            foreach (var profileMaterial in profileMaterials)
            {
                var id = new ScopedId(profileMaterial.ProfileId, companyId, userId);
                // Matches Id, CompanyId, UserId and ProjectId of the scoped id explicitly.
                var profile = await _monolithDbContext.Profiles.Where(a =>
                    a.Id == id.Id && a.CompanyId == id.CompanyId && a.UserId == id.UserId && a.ProjectId == id.ProjectId).FirstOrDefaultAsync();
                profileMaterial.ProfileGroupKey = profile.Key;
                _monolithDbContext.ProfileMaterials.Update(profileMaterial);
                await _monolithDbContext.SaveChangesAsync();
            }
        }

        //set slotExtruderMaterial -> slot key relations
        var slotExtruderMaterials = await _monolithDbContext.SlotExtruderMaterials.Where(a =>
            a.CompanyId == companyId && a.UserId == userId && a.ProjectId == null).ToListAsync();
        // Slot extruder materials take both the Key and the PrinterId of their slot in the user's
        // scope.
        if (slotExtruderMaterials is not null)
        {
            foreach (var slotExtruderMaterial in slotExtruderMaterials)
            {
                var id = new ScopedId(slotExtruderMaterial.SlotId, companyId, userId);
                var slot = await _monolithDbContext.Slots.Where(a =>
                    a.Id == id.Id && a.CompanyId == id.CompanyId && a.UserId == id.UserId && a.ProjectId == id.ProjectId).FirstOrDefaultAsync();
                slotExtruderMaterial.SlotKey = slot.Key;
                // Copies the slot's PrinterId, so the row names the same printer as its slot.
                slotExtruderMaterial.PrinterId = slot.PrinterId;
                _monolithDbContext.SlotExtruderMaterials.Update(slotExtruderMaterial);
                await _monolithDbContext.SaveChangesAsync();
            }
        }

        //set settingSet -> printer key relations
        var settingSets = await _monolithDbContext.SettingsSets.Where(a =>
            a.CompanyId == companyId && a.UserId == userId && a.ProjectId == null).ToListAsync();
        // Setting sets are repointed to the user's printer row, just as slots and extruders are.
        if (settingSets is not null)
        {
            foreach (var settingSet in settingSets)
            {
                var id = new ScopedId(settingSet.PrinterId, companyId, userId);
                var printer = await _monolithDbContext.PrinterProperties.Where(a =>
                    a.Id == id.Id && a.CompanyId == id.CompanyId && a.UserId == id.UserId && a.ProjectId == id.ProjectId).FirstOrDefaultAsync();
                // Replaces the copied company printer Key with the Key of the user's own printer
                // row.
                settingSet.PrinterKey = printer.Key;
                _monolithDbContext.SettingsSets.Update(settingSet);
                await _monolithDbContext.SaveChangesAsync();
            }
        }

        #endregion

        // Logged once every user row has been relinked and saved.
        logger.Info("Second Done ensuring user defaults");
    }
}
