/*
 * Stores and retrieves MonolithCompany rows in PrintingDbContext, with single and bulk create,
 * delete, read and update. Each method takes its CancellationToken as a parameter and returns
 * Aborted before any database work if it is already cancelled. CreateAsync and DeleteAsync both go
 * through ReadByIdAsync, the first to return the saved row and the second to find the row to
 * remove. Results are wrapped in RequestResult with a DbRequestStatus.
 */
using Aura.Identity.Domain.Entities;
using Aura.Identity.Domain.Repositories;
using Aura.Identity.Infrastructure.Data;
using Aura.Util;
using Microsoft.EntityFrameworkCore;

namespace Aura.Identity.Infrastructure.Repositories;

public class MonolithCompanyRepository(PrintingDbContext monolithDbContext) : IMonolithCompanyRepository
{
    public async Task<RequestResult<MonolithCompany?>> CreateAsync(MonolithCompany company, CancellationToken cancellationToken)
    {
        if (cancellationToken.IsCancellationRequested)
            return new RequestResult<MonolithCompany?>(DbRequestStatus.Aborted, null);
        
        await monolithDbContext.MonolithCompanies.AddAsync(company, cancellationToken);
        await monolithDbContext.SaveChangesAsync(cancellationToken);
        
        // Re-reads the saved row without includes, so the returned payload does not have Users
        // loaded.
        return await ReadByIdAsync(company.Id, cancellationToken, false);
    }

    public async Task<RequestResult> CreateManyAsync(IEnumerable<MonolithCompany> companies, CancellationToken cancellationToken)
    {
        if (cancellationToken.IsCancellationRequested)
            return new RequestResult(DbRequestStatus.Aborted);
        
        // All companies are added and saved in a single SaveChanges call.
        await monolithDbContext.MonolithCompanies.AddRangeAsync(companies, cancellationToken);
        await monolithDbContext.SaveChangesAsync(cancellationToken);
        return new RequestResult(DbRequestStatus.Ok, null);
    }

    public async Task<RequestResult> DeleteManyAsync(IEnumerable<Guid> ids, CancellationToken cancellationToken)
    {
        if (cancellationToken.IsCancellationRequested)
            return new RequestResult(DbRequestStatus.Aborted);
        
        // The query is deferred; RemoveRange enumerates it, so only ids that exist are removed,
        // and an empty id list removes nothing.
        var companyes = monolithDbContext.MonolithCompanies.Where(a => ids.Contains(a.Id));
        
        monolithDbContext.MonolithCompanies.RemoveRange(companyes);
        await monolithDbContext.SaveChangesAsync(cancellationToken);
        return new RequestResult(DbRequestStatus.Ok, null);
    }

    public async Task<RequestResult<MonolithCompany?>> ReadByIdAsync(Guid id, CancellationToken cancellationToken, bool isDeep)
    {
        if (cancellationToken.IsCancellationRequested)
            return new RequestResult<MonolithCompany?>(DbRequestStatus.Aborted, null);

        MonolithCompany? company;
        if (isDeep)
        {
            company = await monolithDbContext.MonolithCompanies.Include(a => a.Users)
                .SingleOrDefaultAsync(a => a.Id == id, cancellationToken);
        }
        else
        {
            company = await monolithDbContext.MonolithCompanies.SingleOrDefaultAsync(a => a.Id == id, cancellationToken);
        }

        return new RequestResult<MonolithCompany?>(DbRequestStatus.Ok, company);
    }
    
    public async Task<RequestResult<IEnumerable<Guid>>> ReadAllIdsAsync(CancellationToken cancellationToken)
    {
        if (cancellationToken.IsCancellationRequested)
            return new RequestResult<IEnumerable<Guid>>(DbRequestStatus.Aborted, null);
        
        // ToListAsync materializes the ids, so the returned sequence does not depend on the
        // context after this call.
        var ids = await monolithDbContext.MonolithCompanies.Select(a => a.Id).ToListAsync(cancellationToken);
        return new RequestResult<IEnumerable<Guid>>(DbRequestStatus.Ok, ids);
    }

    public async Task<RequestResult<MonolithCompany?>> DeleteAsync(Guid id, CancellationToken cancellationToken)
    {
        if (cancellationToken.IsCancellationRequested)
            return new RequestResult<MonolithCompany?>(DbRequestStatus.Aborted, null);

        var company = await ReadByIdAsync(id, cancellationToken, false);

        // Checking for null here means a missing row yields ValueIsMissing rather than passing
        // null to Remove.
        if (!company.IsOk() || company.Payload is null)
            return new RequestResult<MonolithCompany?>(DbRequestStatus.ValueIsMissing, null);

        var entry = monolithDbContext.MonolithCompanies.Remove(company.Payload);
        await monolithDbContext.SaveChangesAsync(cancellationToken);
        
        // entry.Entity is the instance removed, carrying the values it had when read.
        return new RequestResult<MonolithCompany?>(DbRequestStatus.Ok, entry.Entity);
    }

    
    public async Task<RequestResult<MonolithCompany?>> UpdateAsync(MonolithCompany company, CancellationToken cancellationToken)
    {
        if (cancellationToken.IsCancellationRequested)
            return new RequestResult<MonolithCompany?>(DbRequestStatus.Aborted, null);

        // Update attaches the given instance as Modified, so every column is written, and the same
        // instance is returned.
        var entry = monolithDbContext.MonolithCompanies.Update(company);
        await monolithDbContext.SaveChangesAsync(cancellationToken);
        
        return new RequestResult<MonolithCompany?>(DbRequestStatus.Ok, entry.Entity);
    }
}
