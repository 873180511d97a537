/*
 * Stores and loads PrinterProperties records through the EF Core context, and every write method
 * saves at once. Reads filter by company, user and project scope. The deep variants eager-load
 * extruders and slots with split queries, and ReadByIdAsync also trims setting sets and slot
 * materials to the requested project. Both update paths reload the stored OriginalApTemplateId
 * before saving, so any value the caller set is discarded, and ApplyChangesAsync keeps the tracked
 * value. Deleting one printer first reads its deep graph so that its child rows are removed in the
 * same save.
 */
#nullable enable

using Aura.API.Contract;
using Aura.Models.Entities;
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Repositories;
using Aura.Monolith.Infrastructure.Data;
using Microsoft.EntityFrameworkCore;

namespace Aura.Monolith.Infrastructure.Repositories;

public class PrinterPropertiesRepository : IPrinterPropertiesRepository
{
    /// <summary>
    /// This property is virtual and protected, so a derived type can supply the context; the
    /// parameterless constructor leaves it unset otherwise.
    /// </summary>
    protected virtual MonolithDbContext _monolithDbContext { get; }

    protected PrinterPropertiesRepository() { }

    public PrinterPropertiesRepository(MonolithDbContext monolithDbContext)
    {
        _monolithDbContext = monolithDbContext;
    }

    /// <summary>
    /// The new record is marked as user-sourced with no source project, and it is saved before it
    /// is returned.
    /// </summary>
    public async Task<PrinterProperties> CreateAsync(ScopedId targetId, Guid? originalApTemplateId = null)
    {
        var printer = PrinterProperties.Create(targetId);

        printer.SourceType = PrinterProperties.PrinterPropertiesSourceType.User;
        printer.SourceProjectId = null;
        printer.OriginalApTemplateId = originalApTemplateId;

        await _monolithDbContext.PrinterProperties.AddAsync(printer);

        await _monolithDbContext.SaveChangesAsync();

        return printer;
    }

    public async Task<PrinterProperties> DuplicateAsync(ScopedId originId, ScopedId targetId, Guid? originalApTemplateId = null)
    {
        var origPrinter = await ReadByIdAsync(originId, true);
        // The second DeepCopy argument is null when origin and target share both Id and CompanyId,
        // and false otherwise.
        var newPrinter = origPrinter.DeepCopy(targetId, originId.Id == targetId.Id && originId.CompanyId == targetId.CompanyId ? null : false);
        newPrinter.SourceType = PrinterProperties.PrinterPropertiesSourceType.User;

        // The first non-null value wins: the explicit argument, then the origin's own template id,
        // then the origin's Id if it is approved. For example, an approved origin X with no
        // template id and no argument gives X.
        newPrinter.OriginalApTemplateId = originalApTemplateId ?? origPrinter.OriginalApTemplateId ?? (origPrinter.IsBelmetoApproved ? origPrinter.Id : null);

        // The "Copy of " prefix is added only when the target Id differs, so a copy into another
        // scope under the same Id keeps its name.
        if (originId.Id != targetId.Id)
        {
            newPrinter.Name = "Copy of " + origPrinter.Name;
        }

        await _monolithDbContext.PrinterProperties.AddAsync(newPrinter);

        await _monolithDbContext.SaveChangesAsync();

        return newPrinter;
    }

    public async Task<PrinterProperties> AddAsync(PrinterProperties printerProperties)
    {
        await _monolithDbContext.PrinterProperties.AddAsync(printerProperties);

        await _monolithDbContext.SaveChangesAsync();

        return printerProperties;
    }

    /// <summary>
    /// The whole range is committed in one SaveChangesAsync call.
    /// </summary>
    public async Task AddAsync(IEnumerable<PrinterProperties> printers)
    {
        await _monolithDbContext.PrinterProperties.AddRangeAsync(printers);

        await _monolithDbContext.SaveChangesAsync();
    }

    public async Task ApplyChangesAsync(PrinterProperties printer, PrinterProperties changes)
    {
        var originalApTemplateId = printer.OriginalApTemplateId;

        _monolithDbContext.Entry(printer).CurrentValues.SetValues(changes);

        printer.OriginalApTemplateId = originalApTemplateId;

        await _monolithDbContext.SaveChangesAsync();
    }

    public async Task UpdateAsync(PrinterProperties printer)
    {
        // The stored value is reloaded by the printer's scope, and whatever the caller set is
        // overwritten. A printer with no stored row gets null.
        printer.OriginalApTemplateId = await ReadOriginalApTemplateIdAsync(printer);

        _monolithDbContext.PrinterProperties.Update(printer);

        await _monolithDbContext.SaveChangesAsync();
    }

    public async Task UpdateAsync(IEnumerable<PrinterProperties> printers)
    {
        // The sequence is materialised once, so the same instances get the reloaded ids and are
        // passed to UpdateRange. Each printer costs one sequential query.
        var items = printers.ToList();

        foreach (var printer in items)
        {
            printer.OriginalApTemplateId = await ReadOriginalApTemplateIdAsync(printer);
        }

        _monolithDbContext.PrinterProperties.UpdateRange(items);

        await _monolithDbContext.SaveChangesAsync();
    }

    public async Task DeleteAsync(PrinterProperties printer)
    {
        // The printer is reloaded deeply from its own scope. If no row is found, the method
        // returns without removing anything.
        var printerProperties = await ReadByIdAsync(new ScopedId(printer.Id, printer.CompanyId, printer.UserId, printer.ProjectId), true);

        if (printerProperties is null)
        {
            return;
        }

        // Setting sets and slot materials were already narrowed by ReadByIdAsync to this printer's
        // ProjectId, so only those are removed.
        _monolithDbContext.Slots.RemoveRange(printerProperties.Slots);

        _monolithDbContext.ExtruderPs.RemoveRange(printerProperties.ExtruderPs);
        _monolithDbContext.ExtruderCs.RemoveRange(printerProperties.ExtruderCs);
        _monolithDbContext.SettingsSets.RemoveRange(printerProperties.SettingSets);
        _monolithDbContext.SlotExtruderMaterials.RemoveRange(printerProperties.Slots.SelectMany(s => s.SlotExtruderMaterials));

        // This removes the instance that was passed in, not the reloaded one.
        _monolithDbContext.PrinterProperties.Remove(printer);

        await _monolithDbContext.SaveChangesAsync();
    }

    public async Task DeleteAsync(IEnumerable<PrinterProperties> printers)
    {
        // Only the printer rows are removed here. Unlike the single delete, no child collections
        // are cleared.
        _monolithDbContext.PrinterProperties.RemoveRange(printers);

        await _monolithDbContext.SaveChangesAsync();
    }

    public async Task<IEnumerable<PrinterProperties>> ReadByCompanyIdAsync(Guid companyId, bool isDeep = false)
    {
        // Only records with a null ProjectId are returned. The deep option loads extruders and
        // slots but not setting sets or slot materials.
        var query = _monolithDbContext.PrinterProperties.Where(a => a.CompanyId == companyId).Where(a => a.ProjectId == null);

        if (isDeep)
        {
            query = query
              .Include(a => a.ExtruderCs)
              .Include(a => a.ExtruderPs)
              .Include(a => a.Slots)
              .AsSplitQuery();
        }

        return await query.ToListAsync();
    }

    public async Task<IEnumerable<PrinterProperties>> ReadByCompanyAndUserIdAsync(Guid companyId, Guid userId, bool isDeep = false)
    {
        // This matches the company query, further restricted to one user.
        var query = _monolithDbContext.PrinterProperties.Where(a => a.CompanyId == companyId).Where(a => a.UserId == userId).Where(a => a.ProjectId == null);

        if (isDeep)
        {
            query = query
              .Include(a => a.ExtruderCs)
              .Include(a => a.ExtruderPs)
              .Include(a => a.Slots)
              .AsSplitQuery();
        }

        return await query.ToListAsync();
    }

    public async Task<IEnumerable<PrinterProperties>> ReadByIdAndProjectNotNullAsync(ScopedId id, bool isDeep = false)
    {
        // This can return several rows: records sharing Id, company and user that carry a non-null
        // ProjectId.
        var query = _monolithDbContext.PrinterProperties.Where(a => a.Id == id.Id).Where(a => a.CompanyId == id.CompanyId).Where(a => a.UserId == id.UserId).Where(a => a.ProjectId != null);

        if (isDeep)
        {
            query = query
              .Include(a => a.ExtruderCs)
              .Include(a => a.ExtruderPs)
              .Include(a => a.Slots)
              .AsSplitQuery();
        }

        return await query.ToListAsync();
    }

    public async Task<IEnumerable<PrinterProperties>> ReadBySourceProjectIdAsync(Guid companyId, Guid userId, Guid sourceProjectId, PrinterProperties.PrinterPropertiesSourceType sourceType)
    {
        // The comparison runs on the string form of the Guid inside the query. A row matches only
        // with a non-null SourceProjectId and the same sourceType.
        string sourceProjectIdStr = sourceProjectId.ToString();
        return await _monolithDbContext.PrinterProperties.Where(a => a.CompanyId == companyId)
            .Where(a => a.UserId == userId)
            .Where(a => a.SourceType == sourceType)
            .Where(a => a.SourceProjectId.HasValue && (a.SourceProjectId.Value.ToString() == sourceProjectIdStr)).ToListAsync();
    }

    public async Task UpdateSourceAsync(PrinterProperties printer, PrinterProperties.PrinterPropertiesSourceType sourceType, Guid? sourceProjectId)
    {
        printer.SourceType = sourceType;
        printer.SourceProjectId = sourceProjectId;
        // UpdateAsync reloads OriginalApTemplateId, so only the two source fields change here.
        await UpdateAsync(printer);
    }

    public async Task<PrinterProperties> ReadByIdAsync(ScopedId id, bool isDeep = false)
    {
        PrinterProperties printerProperties;

        if (isDeep)
        {
            // SingleOrDefaultAsync throws if more than one row matches the expression built from
            // id, and it returns null if none does.
            printerProperties = await _monolithDbContext.PrinterProperties
                .Include(a => a.Slots)
                    .ThenInclude(s => s.SlotExtruderMaterials)
                .Include(a => a.ExtruderPs)
                .Include(a => a.ExtruderCs)
                .Include(a => a.SettingSets)
                .AsSplitQuery()
                .SingleOrDefaultAsync(id.ToEqualityExpression<PrinterProperties>());

            if (printerProperties is not null)
            {
                if (printerProperties.SettingSets != null)
                {
                    // Setting sets are trimmed in memory to those whose ProjectId equals the
                    // requested one, and null matches null.
                    printerProperties.SettingSets = printerProperties.SettingSets.Where(s => s.ProjectId == id.ProjectId).ToList();
                }

                foreach (var slot in printerProperties.Slots)
                {
                    // Each slot's materials are narrowed to the requested project in the same way.
                    slot.SlotExtruderMaterials = slot.SlotExtruderMaterials.Where(em => em.ProjectId == id.ProjectId).ToList();
                }
            }
        }
        else
        {
            // The shallow read loads no navigation collections.
            printerProperties = await _monolithDbContext.PrinterProperties.SingleOrDefaultAsync(id.ToEqualityExpression<PrinterProperties>());
        }

        return printerProperties;
    }

    private async Task<Guid?> ReadOriginalApTemplateIdAsync(PrinterProperties printer)
    {
        var id = new ScopedId(printer.Id, printer.CompanyId, printer.UserId, printer.ProjectId);

        // Only the one column is read, without tracking, and the result is null when no row
        // matches.
        return await _monolithDbContext.PrinterProperties.AsNoTracking().Where(id.ToEqualityExpression<PrinterProperties>()).Select(a => a.OriginalApTemplateId).SingleOrDefaultAsync();
    }

    public static class PrivateNames
    {
        public static string _monolithDbContext => "_monolithDbContext";
    }
}
