/*
 * Stores and reads archived per-user print statistics through PrintingDbContext, returning each
 * outcome as a RequestResult. Every method checks cancellation on entry and returns a Canceled
 * status rather than throwing. Creation generates ids in memory, saves, then reads the rows back
 * through ReadAsync or ReadByIdsAsync, so the result of a create comes from a fresh query.
 * ReadByCompanyIdsAsync differs from the rest: it builds a deferred in-memory join and returns it
 * without running it.
 */
using Aura.Printing.Domain.Entities;
using Aura.Printing.Domain.Repositories;
using Aura.Printing.Infrastructure.Data;
using Aura.Util;
using Microsoft.EntityFrameworkCore;

namespace Aura.Printing.Infrastructure.Repositories;

public class UserStatArchieveRepository : IUserStatArchieveRepository
{
    private readonly PrintingDbContext _monolithDbContext;
    private readonly ICancellationService _cancellationService;

    private CancellationToken _cancellationToken => _cancellationService.CancellationToken;

    public UserStatArchieveRepository(PrintingDbContext monolithDbContext, ICancellationService cancellationService)
    {
        _monolithDbContext = monolithDbContext;
        _cancellationService = cancellationService;
    }

    public async Task<RequestResult<UserStatArchieve>> CreateAsync(UserStatArchieveData data)
    {
        if (_cancellationToken.IsCancellationRequested)
        {
            return new RequestResult<UserStatArchieve>(DbRequestStatus.Canceled);
        }

        Guid id = Guid.NewGuid();

        UserStatArchieve userStatArchieve = new UserStatArchieve(id, data.UserId, data.CompanyId,
            data.JobCountWhole,
            data.PrintTimeWholeS, data.PlasticConsumedGr, data.CompositeConsumedM);

        await _monolithDbContext.UserStatArchives.AddAsync(userStatArchieve, _cancellationToken);
        await _monolithDbContext.SaveChangesAsync(_cancellationToken);

        return await ReadAsync(id);
    }

    public async Task<RequestResult<IEnumerable<UserStatArchieve>>> CreateManyAsync(
        IEnumerable<UserStatArchieveData> datas)
    {
        if (_cancellationToken.IsCancellationRequested)
        {
            return new RequestResult<IEnumerable<UserStatArchieve>>(DbRequestStatus.Canceled);
        }
        
        // ToList runs the Select once, fixing the generated ids; left lazy, each enumeration would
        // create new entities with new Guids and the read-back below would not find them.
        List<UserStatArchieve> objs = datas.Select(a => new UserStatArchieve(Guid.NewGuid(), a.UserId, a.CompanyId,
            a.JobCountWhole, a.PrintTimeWholeS, a.PlasticConsumedGr, a.CompositeConsumedM)).ToList();

        await _monolithDbContext.UserStatArchives.AddRangeAsync(objs, _cancellationToken);
        await _monolithDbContext.SaveChangesAsync(_cancellationToken);

        // Reads back by the ids just assigned; an empty input saves nothing and returns Ok with an
        // empty list.
        return await ReadByIdsAsync(objs.Select(a => a.Id));
    }

    public async Task<RequestResult<UserStatArchieve>> ReadAsync(Guid id)
    {
        if (_cancellationToken.IsCancellationRequested)
        {
            return new RequestResult<UserStatArchieve>(DbRequestStatus.Canceled);
        }
        
        UserStatArchieve? userStatArchieve = await _monolithDbContext.UserStatArchives
            .SingleOrDefaultAsync(a => a.Id == id, _cancellationToken);

        return new RequestResult<UserStatArchieve>(DbRequestStatus.Ok, userStatArchieve);
    }

    public async Task<RequestResult<IEnumerable<UserStatArchieve>>> ReadByIdsAsync(
        IEnumerable<Guid> ids)
    {
        if (_cancellationToken.IsCancellationRequested)
        {
            return new RequestResult<IEnumerable<UserStatArchieve>>(DbRequestStatus.Canceled);
        }
        
        var userStatArchieves = await _monolithDbContext.UserStatArchives
            .Where(a => ids.Contains(a.Id))
            .ToListAsync(_cancellationToken);

        return new RequestResult<IEnumerable<UserStatArchieve>>(DbRequestStatus.Ok, userStatArchieves);
    }

    public async Task<RequestResult<UserStatArchieve>> ReadByUserIdAsync(Guid userId)
    {
        if (_cancellationToken.IsCancellationRequested)
        {
            return new RequestResult<UserStatArchieve>(DbRequestStatus.Canceled);
        }
        
        // Throws if the user has more than one archive row; returns Ok with null when there is
        // none.
        UserStatArchieve? userStatArchieve = await _monolithDbContext.UserStatArchives
            .SingleOrDefaultAsync(a => a.UserId == userId, _cancellationToken);

        return new RequestResult<UserStatArchieve>(DbRequestStatus.Ok, userStatArchieve);
    }

    public async Task<RequestResult<IEnumerable<UserStatArchieve>>> ReadByUserIdsAsync(
        IEnumerable<Guid> ids)
    {
        if (_cancellationToken.IsCancellationRequested)
        {
            return new RequestResult<IEnumerable<UserStatArchieve>>(DbRequestStatus.Canceled);
        }
        
        // Filters by user id, not by archive id, so a user with several rows contributes all of
        // them.
        var userStatArchieves = await _monolithDbContext.UserStatArchives
            .Where(a => ids.Contains(a.UserId))
            .ToListAsync(_cancellationToken);

        return new RequestResult<IEnumerable<UserStatArchieve>>(DbRequestStatus.Ok, userStatArchieves);
    }

    public async Task<RequestResult<IEnumerable<(IEnumerable<UserStatArchieve> userStats, Guid companyId)>>>
        ReadByCompanyIdsAsync(IEnumerable<Guid> companyIds)
    {
        if (_cancellationToken.IsCancellationRequested)
        {
            return new RequestResult<IEnumerable<(IEnumerable<UserStatArchieve> userStatArchieves, Guid companyId)>>
                (DbRequestStatus.Canceled);
        }
        
        // Group join in LINQ to Objects because the outer sequence is the in-memory companyIds:
        // the archive set is enumerated whole to match rows, and nothing runs until the caller
        // enumerates the result, at which point no cancellation token is used.
        // DefaultIfEmpty().Take(1) keeps exactly one tuple per company id; for example ids [A, B]
        // with two rows for A and none for B give (both A rows, A) and (empty, B). Repeated ids
        // give repeated tuples, in the order of companyIds.
        var result = from companyId in companyIds
            join service in _monolithDbContext.UserStatArchives on companyId equals service.CompanyId
                into usa
            from s in usa.DefaultIfEmpty().Take(1)
            select (usa, companyId);

        // Tuple element names here differ from the declared return type; names do not affect the
        // conversion, so callers see the field as userStats.
        return new RequestResult<IEnumerable<(IEnumerable<UserStatArchieve> userStatArchieves, Guid companyId)>>
            (DbRequestStatus.Ok, result);
    }
}
