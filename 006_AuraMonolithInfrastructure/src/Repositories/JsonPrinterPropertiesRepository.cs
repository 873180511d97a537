/*
 * Stores printer properties and their child records (slots, slot-extruder-material links,
 * ExtruderP and ExtruderC entries, setting sets) in six JSON tables; every change reads a whole
 * table, edits the list in memory and writes the whole table back. Writes funnel into AddAsync: it
 * assigns a Key, has UpsertChildren save the children in their own tables, then stores the printer
 * row with empty child lists from ToStorageRow. Reads return those flat rows, and when deep is
 * requested AttachDeep rebuilds the child lists from the child tables. Rows are identified by a
 * ScopedId of Id, company, user and project, compared through JsonScopeMatch.
 */
using Aura.API.Contract;
using Aura.Models.Entities;
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Entitites;
using Aura.Monolith.Domain.Repositories;
using Aura.Monolith.Infrastructure.JsonStorage;
using Slot = Aura.Monolith.Domain.Entities.Slot;
using ExtruderP = Aura.Monolith.Domain.Entities.ExtruderP;
using ExtruderC = Aura.Monolith.Domain.Entities.ExtruderC;
using SettingSet = Aura.Monolith.Domain.Entitites.SettingSet;
using SlotExtruderMaterialEntity = Aura.Monolith.Domain.Entitites.SlotExtruderMaterialEntity;

namespace Aura.Monolith.Infrastructure.Repositories;

public class JsonPrinterPropertiesRepository : IPrinterPropertiesRepository
{
    /// <summary>
    /// One store per table; the constructor gives each its table name, and they share the same path
    /// resolver.
    /// </summary>
    private readonly JsonTableStore<PrinterProperties> _printerStore;
    private readonly JsonTableStore<Slot> _slotStore;
    private readonly JsonTableStore<ExtruderP> _extruderPStore;
    private readonly JsonTableStore<ExtruderC> _extruderCStore;
    private readonly JsonTableStore<SettingSet> _settingSetStore;
    private readonly JsonTableStore<SlotExtruderMaterialEntity> _semStore;

    public JsonPrinterPropertiesRepository(JsonStoragePathResolver pathResolver)
    {
        _printerStore = new(pathResolver, "PrinterProperties");
        _slotStore = new(pathResolver, "Slots");
        _extruderPStore = new(pathResolver, "ExtruderPs");
        _extruderCStore = new(pathResolver, "ExtruderCs");
        _settingSetStore = new(pathResolver, "SettingsSets");
        _semStore = new(pathResolver, "SlotExtruderMaterials");
    }
    /// <summary>
    /// The record is saved through AddAsync, so it receives its Key there. If a row already exists
    /// for targetId, the stored OriginalApTemplateId replaces the one passed in.
    /// </summary>
    public Task<PrinterProperties> CreateAsync(ScopedId targetId, Guid? originalApTemplateId = null)
    {
        var printerProperties = PrinterProperties.Create(targetId);

        printerProperties.SourceType = PrinterProperties.PrinterPropertiesSourceType.Manual;
        printerProperties.SourceProjectId = null;
        printerProperties.OriginalApTemplateId = originalApTemplateId;

        return AddAsync(printerProperties);
    }
    public async Task<PrinterProperties> DuplicateAsync(ScopedId originId, ScopedId targetId, Guid? originalApTemplateId = null)
    {
        // Read deep so the children are copied as well. A missing origin comes back as null, and
        // DeepCopy on the next line is then called on null.
        var originPrinterProperties = await ReadByIdAsync(originId, true);
        // The second argument is null only when Id and CompanyId both match; for example, copying
        // the same printer into a project scope passes null, and copying to a new Id passes false.
        var copiedPrinterProperties = originPrinterProperties.DeepCopy(targetId, originId.Id == targetId.Id && originId.CompanyId == targetId.CompanyId ? null : false);

        copiedPrinterProperties.SourceType = PrinterProperties.PrinterPropertiesSourceType.Manual;
        copiedPrinterProperties.SourceProjectId = null;
        // Template id precedence: explicit argument, then the origin's own template id, then the
        // origin's Id only if the origin is IsBelmetoApproved.
        copiedPrinterProperties.OriginalApTemplateId = originalApTemplateId ?? originPrinterProperties.OriginalApTemplateId ??
            (originPrinterProperties.IsBelmetoApproved ? originPrinterProperties.Id : null);

        // Only a new Id gets the "Copy of" prefix; a copy under the same Id in another project
        // keeps its name.
        if (originId.Id != targetId.Id)
        {
            copiedPrinterProperties.Name = $"Copy of {originPrinterProperties.Name}";
        }

        // If the target scope already has a row, AddAsync keeps that row's OriginalApTemplateId,
        // so the precedence chosen above only takes effect for a new scope.
        return await AddAsync(copiedPrinterProperties);
    }
    public Task<PrinterProperties> AddAsync(PrinterProperties printer)
    {
        var allRows = _printerStore.ReadAll();

        // A Key of zero or less marks a new row. The next key is the highest stored key plus one:
        // stored keys 3 and 7 give 8, and an empty table gives 1.
        if (printer.Key <= 0)
        {
            printer.Key = allRows.Count == 0 ? 1 : allRows.Max(a => a.Key) + 1;
        }
        
        // Children are saved first and take printer.Key and printer.Id, so the Key must already be
        // set.
        UpsertChildren(printer);

        var scope = new ScopedId(printer.Id, printer.CompanyId, printer.UserId, printer.ProjectId);
        // SingleOrDefault throws if two rows share the scope. The remove-then-add below keeps at
        // most one row per scope.
        var existingForScope = allRows.SingleOrDefault(a => JsonScopeMatch.IsMatch(a, scope));

        if (existingForScope is not null)
        {
            // On an existing row, the stored template id overrides whatever value the caller set.
            printer.OriginalApTemplateId = existingForScope.OriginalApTemplateId;
        }

        // Replacing works by removing the old row and appending the new one, so an updated row
        // moves to the end of the table.
        allRows.RemoveAll(a => JsonScopeMatch.IsMatch(a, scope));
        allRows.Add(ToStorageRow(printer));

        _printerStore.WriteAll(allRows);

        // Returns the caller's object with its children intact and its Key filled in; only the
        // stored copy is stripped of its children.
        return Task.FromResult(printer);
    }
    /// <summary>
    /// Each printer goes through a full read and write of every table in turn.
    /// </summary>
    public async Task AddAsync(IEnumerable<PrinterProperties> printers)
    {
        foreach (var printer in printers)
        {
            await AddAsync(printer);
        }
    }
    /// <summary>
    /// The row is found by the scope of printer but replaced by a row built from changes, so the
    /// identity fields of changes become the stored ones.
    /// </summary>
    public Task ApplyChangesAsync(PrinterProperties printer, PrinterProperties changes)
    {
        var allRows = _printerStore.ReadAll();
        var existingIndex = allRows.FindIndex(a =>
            JsonScopeMatch.IsMatch(a, new ScopedId(printer.Id, printer.CompanyId, printer.UserId, printer.ProjectId)));

        // With no matching row, nothing is written and the task simply completes.
        if (existingIndex >= 0)
        {
            if (changes.Key <= 0)
            {
                // Keeps the stored Key when changes has none of its own.
                changes.Key = allRows[existingIndex].Key;
            }

            // As in AddAsync, the stored template id always wins over the one in changes.
            changes.OriginalApTemplateId = allRows[existingIndex].OriginalApTemplateId;
            UpsertChildren(changes);
            allRows[existingIndex] = ToStorageRow(changes);
            _printerStore.WriteAll(allRows);
        }

        return Task.CompletedTask;
    }
    /// <summary>
    /// An upsert: a printer with no stored row is created instead of rejected.
    /// </summary>
    public Task UpdateAsync(PrinterProperties printer)
    {
        return AddAsync(printer);
    }
    public async Task UpdateAsync(IEnumerable<PrinterProperties> printers)
    {
        foreach (var printer in printers)
        {
            await AddAsync(printer);
        }
    }
    public async Task DeleteAsync(PrinterProperties printer)
    {
        // Reading deep here only checks existence and approval; the loaded children are not used below.
        var existing = await ReadByIdAsync(new ScopedId(printer.Id, printer.CompanyId, printer.UserId, printer.ProjectId), true);

        // A missing or approved printer makes the call return quietly, leaving every table
        // untouched.
        if (existing is null || existing.IsBelmetoApproved)
        {
            return;
        }

        var scope = new ScopedId(printer.Id, printer.CompanyId, printer.UserId, printer.ProjectId);

        var allSlots = _slotStore.ReadAll();
        // The slot ids are gathered before the slots are removed, because slot-extruder-material
        // rows are matched by SlotId below.
        var slotIds = allSlots.Where(a => a.PrinterId == printer.Id && JsonScopeMatch.IsSameScope(a, scope)).Select(a => a.Id).ToHashSet();
        allSlots.RemoveAll(a => a.PrinterId == printer.Id && JsonScopeMatch.IsSameScope(a, scope));
        _slotStore.WriteAll(allSlots);

        var allSem = _semStore.ReadAll();
        // Only links whose slot belonged to this printer and that share the printer's scope are
        // removed.
        allSem.RemoveAll(a => slotIds.Contains(a.SlotId) && JsonScopeMatch.IsSameScope(a, scope));
        _semStore.WriteAll(allSem);

        var allEP = _extruderPStore.ReadAll();
        allEP.RemoveAll(a => a.PrinterId == printer.Id && JsonScopeMatch.IsSameScope(a, scope));
        _extruderPStore.WriteAll(allEP);

        var allEC = _extruderCStore.ReadAll();
        allEC.RemoveAll(a => a.PrinterId == printer.Id && JsonScopeMatch.IsSameScope(a, scope));
        _extruderCStore.WriteAll(allEC);

        var allSS = _settingSetStore.ReadAll();
        allSS.RemoveAll(a => a.PrinterId == printer.Id && JsonScopeMatch.IsSameScope(a, scope));
        _settingSetStore.WriteAll(allSS);

        var allPrinters = _printerStore.ReadAll();
        // Approved printers return early above, so they keep their row and all their children.
        allPrinters.RemoveAll(a => JsonScopeMatch.IsMatch(a, scope) && !a.IsBelmetoApproved);
        _printerStore.WriteAll(allPrinters);
    }
    /// <summary>
    /// Removes printer rows only, and keeps approved ones; unlike the single-printer overload,
    /// child tables are left as they are.
    /// </summary>
    public Task DeleteAsync(IEnumerable<PrinterProperties> printers)
    {
        var ids = printers
            .Select(a => new ScopedId(a.Id, a.CompanyId, a.UserId, a.ProjectId))
            .ToHashSet();

        var allPrinters = _printerStore.ReadAll();
        allPrinters.RemoveAll(a =>
        {
            var scope = new ScopedId(a.Id, a.CompanyId, a.UserId, a.ProjectId);
            return ids.Contains(scope) && !a.IsBelmetoApproved;
        });
        _printerStore.WriteAll(allPrinters);

        return Task.CompletedTask;
    }
    /// <summary>
    /// Returns company-level rows only (ProjectId null). A deep read attaches the children without
    /// the project filter.
    /// </summary>
    public Task<IEnumerable<PrinterProperties>> ReadByCompanyIdAsync(Guid companyId, bool isDeep = false)
    {
        var rows = _printerStore.ReadAll()
            .Where(a => a.CompanyId == companyId && a.ProjectId == null)
            .ToList();

        if (isDeep)
        {
            foreach (var printer in rows)
            {
                AttachDeep(printer, false, null);
            }
        }

        return Task.FromResult<IEnumerable<PrinterProperties>>(rows);
    }
    public Task<IEnumerable<PrinterProperties>> ReadByCompanyAndUserIdAsync(Guid companyId, Guid userId, bool isDeep = false)
    {
        var rows = _printerStore.ReadAll()
            .Where(a => a.CompanyId == companyId && a.UserId == userId && a.ProjectId == null)
            .ToList();

        if (isDeep)
        {
            foreach (var printer in rows)
            {
                AttachDeep(printer, false, null);
            }
        }

        return Task.FromResult<IEnumerable<PrinterProperties>>(rows);
    }
    /// <summary>
    /// Returns every project-scoped copy of one printer Id for the company and user; a deep read
    /// filters each copy's children by that copy's own ProjectId.
    /// </summary>
    public Task<IEnumerable<PrinterProperties>> ReadByIdAndProjectNotNullAsync(ScopedId id, bool isDeep = false)
    {
        var rows = _printerStore.ReadAll()
            .Where(a => a.Id == id.Id && a.CompanyId == id.CompanyId && a.UserId == id.UserId && a.ProjectId != null)
            .ToList();

        if (isDeep)
        {
            foreach (var printer in rows)
            {
                AttachDeep(printer, true, printer.ProjectId);
            }
        }

        return Task.FromResult<IEnumerable<PrinterProperties>>(rows);
    }
    /// <summary>
    /// Never loads children, so the rows carry only what is stored in the printer table.
    /// </summary>
    public Task<IEnumerable<PrinterProperties>> ReadBySourceProjectIdAsync(Guid companyId, Guid userId, Guid sourceProjectId, PrinterProperties.PrinterPropertiesSourceType sourceType)
    {
        var rows = _printerStore.ReadAll()
            .Where(a =>
                a.CompanyId == companyId &&
                a.UserId == userId &&
                a.SourceType == sourceType &&
                a.SourceProjectId == sourceProjectId)
            .ToList();

        return Task.FromResult<IEnumerable<PrinterProperties>>(rows);
    }
    /// <summary>
    /// Changes the caller's object itself, then saves it with all its children through AddAsync.
    /// </summary>
    public Task UpdateSourceAsync(PrinterProperties printer, PrinterProperties.PrinterPropertiesSourceType sourceType, Guid? sourceProjectId)
    {
        printer.SourceType = sourceType;
        printer.SourceProjectId = sourceProjectId;

        return UpdateAsync(printer);
    }
    /// <summary>
    /// Returns null when no row matches, and throws if several do. A deep read filters children by
    /// id.ProjectId.
    /// </summary>
    public Task<PrinterProperties> ReadByIdAsync(ScopedId id, bool isDeep = false)
    {
        var printer = _printerStore.ReadAll().SingleOrDefault(a => JsonScopeMatch.IsMatch(a, id));

        if (printer is not null && isDeep)
        {
            AttachDeep(printer, true, id.ProjectId);
        }

        return Task.FromResult(printer);
    }

    /// <summary>
    /// Each of the five child tables follows the same steps: read, compute the next key as max plus
    /// one, replace each child by its scope, write. Children no longer in the printer's lists stay
    /// stored.
    /// </summary>
    private void UpsertChildren(PrinterProperties printer)
    {
        var allSlots = _slotStore.ReadAll();
        var slotNextKey = allSlots.Count == 0 ? 1 : allSlots.Max(a => a.Key) + 1;

        foreach (var slot in printer.Slots ?? [])
        {
            var slotScope = new ScopedId(slot.Id, slot.CompanyId, slot.UserId, slot.ProjectId);
            var slotToStore = Slot.FromAuraModel(slotScope, slot, printer.Key, printer.Id);
            // The link list is carried over onto the stored slot object, alongside the link table
            // written below.
            slotToStore.SlotExtruderMaterials = slot.SlotExtruderMaterials;

            // Existing keys are kept. New slots count up from the next key: with a maximum of 4,
            // two new slots get 5 and 6.
            slotToStore.Key = slot.Key <= 0 ? slotNextKey++ : slot.Key;

            allSlots.RemoveAll(a => JsonScopeMatch.IsMatch(a, new ScopedId(slotToStore.Id, slotToStore.CompanyId, slotToStore.UserId, slotToStore.ProjectId)));
            allSlots.Add(slotToStore);
        }

        _slotStore.WriteAll(allSlots);

        var allSEM = _semStore.ReadAll();
        var semNextKey = allSEM.Count == 0 ? 1 : allSEM.Max(a => a.Key) + 1;

        // Links are handled after the slot table is written. Each link is stamped with the printer
        // Id and its slot's Id and Key.
        foreach (var slot in printer.Slots ?? [])
        {
            foreach (var sem in slot.SlotExtruderMaterials ?? [])
            {
                sem.PrinterId = printer.Id;
                sem.SlotId = slot.Id;
                sem.SlotKey = slot.Key;
                if (sem.Key <= 0)
                {
                    sem.Key = semNextKey++;
                }

                allSEM.RemoveAll(a => JsonScopeMatch.IsMatch(a, new ScopedId(sem.Id, sem.CompanyId, sem.UserId, sem.ProjectId)));
                allSEM.Add(sem);
            }
        }

        _semStore.WriteAll(allSEM);

        var allEP = _extruderPStore.ReadAll();
        var epNextKey = allEP.Count == 0 ? 1 : allEP.Max(a => a.Key) + 1;

        // FromAuraModel ties each extruder to the printer's Key and Id; the ExtruderC loop below
        // works the same way.
        foreach (var extruderP in printer.ExtruderPs ?? [])
        {
            var epScope = new ScopedId(extruderP.Id, extruderP.CompanyId, extruderP.UserId, extruderP.ProjectId);
            var epToStore = ExtruderP.FromAuraModel(epScope, extruderP, printer.Key, printer.Id);

            epToStore.Key = extruderP.Key <= 0 ? epNextKey++ : extruderP.Key;

            allEP.RemoveAll(a => JsonScopeMatch.IsMatch(a, new ScopedId(epToStore.Id, epToStore.CompanyId, epToStore.UserId, epToStore.ProjectId)));
            allEP.Add(epToStore);
        }

        _extruderPStore.WriteAll(allEP);

        var allEC = _extruderCStore.ReadAll();
        var ecNextKey = allEC.Count == 0 ? 1 : allEC.Max(a => a.Key) + 1;

        foreach (var extruderC in printer.ExtruderCs ?? [])
        {
            var ecScope = new ScopedId(extruderC.Id, extruderC.CompanyId, extruderC.UserId, extruderC.ProjectId);
            var ecToStore = ExtruderC.FromAuraModel(ecScope, extruderC, printer.Key, printer.Id);

            ecToStore.Key = extruderC.Key <= 0 ? ecNextKey++ : extruderC.Key;

            allEC.RemoveAll(a => JsonScopeMatch.IsMatch(a, new ScopedId(ecToStore.Id, ecToStore.CompanyId, ecToStore.UserId, ecToStore.ProjectId)));
            allEC.Add(ecToStore);
        }

        _extruderCStore.WriteAll(allEC);

        var allSS = _settingSetStore.ReadAll();
        var ssNextKey = allSS.Count == 0 ? 1 : allSS.Max(a => a.Key) + 1;

        // Setting sets are stored as the same objects after being stamped with the printer's Id
        // and Key.
        foreach (var ss in printer.SettingSets ?? [])
        {
            ss.PrinterId = printer.Id;
            ss.PrinterKey = printer.Key;
            if (ss.Key <= 0)
            {
                ss.Key = ssNextKey++;
            }

            allSS.RemoveAll(a => JsonScopeMatch.IsMatch(a, new ScopedId(ss.Id, ss.CompanyId, ss.UserId, ss.ProjectId)));
            allSS.Add(ss);
        }

        _settingSetStore.WriteAll(allSS);
    }
    /// <summary>
    /// Builds the row stored in the printer table. Key, Type, the source fields and the template id
    /// are copied explicitly.
    /// </summary>
    private static PrinterProperties ToStorageRow(PrinterProperties printer)
    {
        var row = PrinterProperties.FromAuraModel(
            new ScopedId(printer.Id, printer.CompanyId, printer.UserId, printer.ProjectId),
            printer,
            printer.IsBelmetoApproved);

        row.Key = printer.Key;
        row.Type = printer.Type;
        row.SourceType = printer.SourceType;
        row.SourceProjectId = printer.SourceProjectId;
        row.OriginalApTemplateId = printer.OriginalApTemplateId;

        // Empty lists keep child data out of the printer table; the children live only in their
        // own tables.
        row.Slots = [];
        row.ExtruderPs = [];
        row.ExtruderCs = [];
        row.SettingSets = [];

        return row;
    }
    /// <summary>
    /// Slots, extruders and setting sets are matched by PrinterId plus IsSameScope against the
    /// printer's scope; links are matched to each slot by slot Id and exact company, user and
    /// project. applyProjectFilter further narrows only the links and the setting sets to
    /// projectId.
    /// </summary>
    private void AttachDeep(PrinterProperties printer, bool applyProjectFilter, Guid? projectId)
    {
        var scope = new ScopedId(printer.Id, printer.CompanyId, printer.UserId, printer.ProjectId);

        var slots = _slotStore.ReadAll().Where(a => a.PrinterId == printer.Id && JsonScopeMatch.IsSameScope(a, scope)).ToList();
        var sems = _semStore.ReadAll();

        foreach (var slot in slots)
        {
            // Links already have to share the slot's ProjectId, so the filter below changes the
            // result only when projectId differs from the slot's project, and then it leaves the
            // slot with no links.
            var relatedSEM = sems.Where(a => a.SlotId == slot.Id && a.CompanyId == slot.CompanyId && a.UserId == slot.UserId && a.ProjectId == slot.ProjectId).ToList();

            if (applyProjectFilter)
            {
                relatedSEM = relatedSEM.Where(a => a.ProjectId == projectId).ToList();
            }

            slot.SlotExtruderMaterials = relatedSEM;
        }

        var extruderPs = _extruderPStore.ReadAll().Where(a => a.PrinterId == printer.Id && JsonScopeMatch.IsSameScope(a, scope)).ToList();
        var extruderCs = _extruderCStore.ReadAll().Where(a => a.PrinterId == printer.Id && JsonScopeMatch.IsSameScope(a, scope)).ToList();
        var settingSets = _settingSetStore.ReadAll().Where(a => a.PrinterId == printer.Id && JsonScopeMatch.IsSameScope(a, scope)).ToList();

        // Slots and extruders are never narrowed by projectId, only the setting sets.
        if (applyProjectFilter)
        {
            settingSets = settingSets.Where(a => a.ProjectId == projectId).ToList();
        }

        printer.Slots = slots;
        printer.ExtruderPs = extruderPs;
        printer.ExtruderCs = extruderCs;
        printer.SettingSets = settingSets;
    }
}
