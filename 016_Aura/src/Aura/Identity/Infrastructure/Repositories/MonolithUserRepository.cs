/*
 * Stores and reads MonolithUser rows through the injected PrintingDbContext and wraps each outcome
 * in a RequestResult with a DbRequestStatus. Every public method first checks the token and
 * returns Canceled without touching the database if cancellation was already requested; the same
 * token is then passed on to the EF Core calls. CreateAsync and DeleteAsync(Guid) reuse
 * ReadByIdAsync, and the list DeleteAsync reuses ReadByIdsAsync, so changing how those reads
 * behave changes these writes too. Only UpdateAsync turns exceptions into an Error status;
 * elsewhere they propagate to the caller.
 */
using System.Collections;
using Aura.Identity.Domain.Entities;
using Aura.Identity.Domain.Repositories;
using Aura.Identity.Infrastructure.Data;
using Aura.Util;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;

namespace Aura.Identity.Infrastructure.Repositories;

public class MonolithUserRepository: IMonolithUserRepository
{
    /// <summary>
    /// Shared by every method; SaveChangesAsync commits everything this context tracks, including
    /// entities loaded by earlier tracked reads on the same instance.
    /// </summary>
    private readonly PrintingDbContext _monolithDbContext;

    public MonolithUserRepository(PrintingDbContext monolithDbContext)
    {
        _monolithDbContext = monolithDbContext;
    }

    public async Task<RequestResult<MonolithUser>> CreateAsync(MonolithUser user, CancellationToken cancellationToken)
    {
        if (cancellationToken.IsCancellationRequested)
        {
            return new RequestResult<MonolithUser>( DbRequestStatus.Canceled);
        }
        
        await _monolithDbContext.MonolithUsers.AddAsync(user, cancellationToken);
        await _monolithDbContext.SaveChangesAsync(cancellationToken);
        // The saved user is read back shallow and untracked, so the payload is a new instance from
        // the database rather than the one passed in, and its MonolithCompany is not loaded.
        return await ReadByIdAsync(user.Id, cancellationToken, false);
    }

    public async Task<RequestResult> CreateManyAsync(IEnumerable<MonolithUser> users, CancellationToken cancellationToken)
    {
        if (cancellationToken.IsCancellationRequested)
        {
            return new RequestResult(DbRequestStatus.Canceled);
        }
        
        // An empty sequence adds nothing and the save writes nothing, yet Success is still
        // returned.
        await _monolithDbContext.MonolithUsers.AddRangeAsync(users, cancellationToken);
        await _monolithDbContext.SaveChangesAsync(cancellationToken);
        return new RequestResult(DbRequestStatus.Success);
    }

    public async Task<RequestResult> DeleteManyAsync(IEnumerable<Guid> ids, CancellationToken cancellationToken)
    {
        if (cancellationToken.IsCancellationRequested)
        {
            return new RequestResult(DbRequestStatus.Canceled);
        }

        // ids.Contains becomes an IN filter; the query runs when RemoveRange enumerates it,
        // loading and tracking the matching rows so they can be marked deleted. Ids with no row
        // are skipped, and an empty list deletes nothing but still reports Success.
        var users = _monolithDbContext.MonolithUsers.Where(a => ids.Contains(a.Id));
        _monolithDbContext.MonolithUsers.RemoveRange(users);
        await _monolithDbContext.SaveChangesAsync(cancellationToken);
        return new RequestResult(DbRequestStatus.Success);
    }

    public async Task<RequestResult<MonolithUser>> ReadByIdAsync(Guid id, CancellationToken cancellationToken, bool isDeep)
    {
        if (cancellationToken.IsCancellationRequested)
        {
            return new RequestResult<MonolithUser>(DbRequestStatus.Canceled);
        }
       
        MonolithUser? user;
        // Deep reads include MonolithCompany and are tracked; shallow reads use AsNoTracking.
        // SingleOrDefaultAsync yields null when no row matches, which is still returned as
        // Success, and throws if more than one row matches.
        if (isDeep)
        {
            user = await _monolithDbContext.MonolithUsers
                .Include(a=>a.MonolithCompany)
                .SingleOrDefaultAsync(a => a.Id == id, cancellationToken);
        }
        else
        {
            user = await _monolithDbContext.MonolithUsers
                .AsNoTracking()
                .SingleOrDefaultAsync(a => a.Id == id, cancellationToken);
        }

        return new RequestResult<MonolithUser>(DbRequestStatus.Success, user);
    }

    public async Task<RequestResult<IEnumerable<MonolithUser>>> ReadByIdsAsync(IEnumerable<Guid> ids, CancellationToken cancellationToken, bool isDeep)
    {
        if (cancellationToken.IsCancellationRequested)
        {
            return new RequestResult<IEnumerable<MonolithUser>>(DbRequestStatus.Canceled);
        }
       
        IEnumerable<MonolithUser>? users;
        if (isDeep)
        {
            // The query is returned unexecuted, so it runs when the caller enumerates it, on this
            // same context, and the cancellation token does not reach that later run. Unlike
            // ReadByIdAsync, the shallow branch here is tracked.
            users =  _monolithDbContext.MonolithUsers
                .Include(a=>a.MonolithCompany)
                .Where(a => ids.Contains(a.Id));
        }
        else
        {
            users =  _monolithDbContext.MonolithUsers.Where(a => ids.Contains(a.Id));
        }

        return new RequestResult<IEnumerable<MonolithUser>>(DbRequestStatus.Success, users);
    }

    public async Task<RequestResult<IEnumerable<Guid>>> ReadAllIdsAsync(CancellationToken cancellationToken)
    {
        if (cancellationToken.IsCancellationRequested)
        {
            return new RequestResult<IEnumerable<Guid>>(DbRequestStatus.Canceled);
        }
       
        // Materialised into a list, so an empty table gives an empty list with Success.
        var ids = await _monolithDbContext.MonolithUsers
            .Select(a => a.Id)
            .ToListAsync(cancellationToken);
        return new RequestResult<IEnumerable<Guid>>(DbRequestStatus.Success, ids);
    }


    public async Task<RequestResult<IEnumerable<Guid>>> ReadByCompanyIdAsync(Guid companyId, CancellationToken cancellationToken)
    {
        if (cancellationToken.IsCancellationRequested)
        {
            return new RequestResult<IEnumerable<Guid>>(DbRequestStatus.Canceled);
        }
       
        // Only ids are returned; an unknown companyId yields an empty list with Success.
        var ids = await _monolithDbContext.MonolithUsers
            .Where(a=>a.CompanyId == companyId)
            .Select(a => a.Id)
            .ToListAsync(cancellationToken);
        return new RequestResult<IEnumerable<Guid>>(DbRequestStatus.Success, ids);
    }

    public async Task<RequestResult<MonolithUser>> DeleteAsync(Guid id, CancellationToken cancellationToken)
    {
        if (cancellationToken.IsCancellationRequested)
        {
            return new RequestResult<MonolithUser>(DbRequestStatus.Canceled);
        }
       
        var res = await ReadByIdAsync(id, cancellationToken, false);
        // A null payload from the shallow read means no user has this id. Because that read is
        // untracked, Remove starts tracking the instance as Deleted, and the payload is that same
        // instance after the delete is saved.
        if (!res.IsOk() || res.Payload is null)
        {
            return new RequestResult<MonolithUser>(DbRequestStatus.Missing);
        }

        var entry = _monolithDbContext.MonolithUsers.Remove(res.Payload);
        await _monolithDbContext.SaveChangesAsync(cancellationToken);
        return new RequestResult<MonolithUser>(DbRequestStatus.Success, entry.Entity);
    }
    public async Task<RequestResult<IEnumerable<MonolithUser>>> DeleteAsync(IEnumerable<Guid> ids, CancellationToken cancellationToken)
    {
        if (cancellationToken.IsCancellationRequested)
        {
            return new RequestResult<IEnumerable<MonolithUser>>(DbRequestStatus.Canceled);
        }
       
        // The payload is a deferred query, never null, so Missing is returned only for a cancelled
        // read. The query is run once into a list, which RemoveRange uses and which is returned
        // as the payload.
        var res = await ReadByIdsAsync(ids, cancellationToken, false);
        if (!res.IsOk() || res.Payload is null)
        {
            return new RequestResult<IEnumerable<MonolithUser>>(DbRequestStatus.Missing);
        }

        var users = res.Payload.ToList();
        _monolithDbContext.MonolithUsers.RemoveRange(users);
        await _monolithDbContext.SaveChangesAsync(cancellationToken);
        return new RequestResult<IEnumerable<MonolithUser>>(DbRequestStatus.Success, users);
    }

    public async Task<RequestResult<MonolithUser>> UpdateAsync(MonolithUser user, CancellationToken cancellationToken)
    {
        if (cancellationToken.IsCancellationRequested)
        {
            return new RequestResult<MonolithUser>(DbRequestStatus.Canceled);
        }
        try
        {
            // Update marks an entity with a set key as Modified, so all its columns are written.
            // If no row matches, SaveChangesAsync throws a concurrency exception, which the catch
            // below turns into Error, as it does a cancellation raised during the save.
            var entry = _monolithDbContext.MonolithUsers.Update(user);
            await _monolithDbContext.SaveChangesAsync(cancellationToken);
            return new RequestResult<MonolithUser>(DbRequestStatus.Success, entry.Entity);
        }
        catch (Exception e)
        {
            Console.WriteLine(e);
            // A failed save is logged and reported as an error.
            return new RequestResult<MonolithUser>(DbRequestStatus.Error);
        }
    }
}
