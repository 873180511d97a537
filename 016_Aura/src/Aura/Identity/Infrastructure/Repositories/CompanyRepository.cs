/*
 * Creates, reads, pages, updates and deletes Company rows through AuthDbContext, and returns each
 * outcome wrapped in a RequestResult with a DbRequestStatus. Cancellation comes from a shared
 * ICancellationService rather than from method parameters. Most methods check that token first and
 * return Aborted before touching the database. ReadAllAsync builds its query through the protected
 * virtual SpecifyQuery chain: includes, then sorting, then Skip and Take. DeleteCompany reuses
 * ReadByIdAsync to load the row before removing it.
 */
using Aura.Identity.Domain.Entities;
using Aura.Identity.Domain.Repositories;
using Aura.Identity.Infrastructure.Data;
using Aura.Util;
using Microsoft.EntityFrameworkCore;
using Aura.Identity.API.Contract;
    using Aura.API.Contract;
using Aura.Identity.API.Contract.Requests.Company;

namespace Aura.Identity.Infrastructure.Repositories;

public class CompanyRepository(AuthDbContext dbContext, ICancellationService cancellationService) : ICompanyRepository
{
    /// <summary>
    /// Reads the service's token on every access instead of keeping a copy, so each call sees the
    /// token that is current at that moment.
    /// </summary>
    private CancellationToken _cancellationToken => cancellationService.CancellationToken;

    public async Task<RequestResult<Company>> CreateAsync(string name, string description, Countries country, string address, string email)
    {
        if (_cancellationToken.IsCancellationRequested)
            return new RequestResult<Company>(DbRequestStatus.Aborted, null);

        
        // The repository assigns the Id and the UTC creation time itself; callers supply only the
        // descriptive fields.
        var guid = Guid.NewGuid();
        var now = DateTime.UtcNow;
        
        Company company = new(guid, name, description, country, address, email, now);

        var res = await dbContext.Companies.AddAsync(company, _cancellationToken);
        await dbContext.SaveChangesAsync(_cancellationToken);

        // res.Entity is the tracked instance, returned after SaveChanges has persisted it.
        return new RequestResult<Company>(DbRequestStatus.Ok, res.Entity);
    }

    public async Task<RequestResult<Company?>> ReadCompanyByName(string name, bool isDeep)
    {
        if (_cancellationToken.IsCancellationRequested)
            return new RequestResult<Company?>(DbRequestStatus.Aborted, null);

        Company? company;
        if (isDeep)
        {
            // The deep load pulls in Users, each user's UserRoles and each UserRole's Role.
            // SingleOrDefaultAsync returns null when no name matches and throws if more than one
            // company has that name.
            company = await dbContext.Companies.Include(a => a.Users)
                .ThenInclude<Company, User, IReadOnlyCollection<UserRole>>(a => a.UserRoles)
                .ThenInclude<Company, UserRole, Role>(a => a.Role)
                .SingleOrDefaultAsync(a => a.Name == name, _cancellationToken);
        }
        else
        {
            company = await dbContext.Companies.SingleOrDefaultAsync(a => a.Name == name, _cancellationToken);
        }
        
        return new RequestResult<Company?>(DbRequestStatus.Ok, company);
    }

    public async Task<RequestResult<Company?>> ReadByIdAsync(Guid id, bool isDeep)
    {
        if (_cancellationToken.IsCancellationRequested)
            return new RequestResult<Company?>(DbRequestStatus.Aborted, null);

        // The default Guid is rejected as ValueIsMissing without querying the database.
        if (id == default)
            return new RequestResult<Company?>(DbRequestStatus.ValueIsMissing, null);

        Company? company;
        if (isDeep)
        {
            // Unlike the deep read by name, this loads only Users, not their roles.
            company = await dbContext.Companies.Include(a => a.Users)
                .SingleOrDefaultAsync(a => a.Id == id, _cancellationToken);
        }
        else
        {
            company = await dbContext.Companies.SingleOrDefaultAsync(a => a.Id == id, _cancellationToken);
        }
        
        return new RequestResult<Company?>(DbRequestStatus.Ok, company);
    }

    public async Task<RequestResult<CompanyUserCount>> ReadCountById(Guid id)
    {
        // Counts users whose CompanyId equals id, so an unknown id gives a count of 0 rather than
        // an error.
        var count = dbContext.Users.Count(a => a.CompanyId == id);
        return new RequestResult<CompanyUserCount>(DbRequestStatus.Ok, new CompanyUserCount(id, count));
    }

    public async Task<RequestResult<IEnumerable<CompanyUserCount>>> ReadCountByIds(IEnumerable<Guid> ids)
    {
        var list = new List<CompanyUserCount>();
        // Runs one count per id, in input order. Duplicate ids produce duplicate entries.
        foreach (var id in ids)
        {
            var count = dbContext.Users.Count(a => a.CompanyId == id);
            list.Add(new CompanyUserCount(id, count));
        }
        return new RequestResult<IEnumerable<CompanyUserCount>>(DbRequestStatus.Ok, list);
    }
    public async Task<RequestResult<IEnumerable<Company?>>> ReadExceptsAsync(IEnumerable<Guid> ids)
    {
        if (_cancellationToken.IsCancellationRequested)
            return new RequestResult<IEnumerable<Company?>>(DbRequestStatus.Aborted, null);

        
        var response = await Task.Run(() =>
        {
            // The Where is not executed here; the database is queried when the caller enumerates
            // the returned sequence.
            var result = dbContext.Companies.Where(a => !ids.Contains(a.Id));
            return new RequestResult<IEnumerable<Company?>>(DbRequestStatus.Ok, result);
        }, _cancellationToken);
        return response;
    }

    public async Task<RequestResult<IEnumerable<Guid>>> ReadExcessAsync(IEnumerable<Guid> ids)
    {
        if (_cancellationToken.IsCancellationRequested)
            return new RequestResult<IEnumerable<Guid>>(DbRequestStatus.Aborted, null);
        
        // allIds stays an unexecuted query, and each Contains check against it is evaluated when
        // the result is enumerated.
        var allIds = dbContext.Companies.Select(b => b.Id);
        var response = await Task.Run(() =>
        {
            // Keeps the input ids that match no stored company; for example, ids {A, X} with only
            // A stored yields {X}.
            var result = ids.Where(a => !allIds.Contains(a));
            return new RequestResult<IEnumerable<Guid>>(DbRequestStatus.Ok, result);
        }, _cancellationToken);
        return response;
    }

    public async Task<RequestResult<IEnumerable<Company?>>> ReadAllAsync(CompanyQueryAdditions additions, bool isDeep)
    {
        if (_cancellationToken.IsCancellationRequested)
            return new RequestResult<IEnumerable<Company?>>(DbRequestStatus.Aborted, null);

        
        IQueryable<Company?> query = dbContext.Companies.AsQueryable();
        query = SpecifyQuery(query, additions, isDeep);
        // The query is returned unexecuted, so the caller's enumeration runs it with the includes,
        // ordering and paging applied.
        return new RequestResult<IEnumerable<Company?>>(DbRequestStatus.Ok, query);
    }

    protected virtual IQueryable<Company?> SpecifyQueryDeep(IQueryable<Company?> query, bool isDeep)
    {
        if (isDeep)
            query = query.Include(a => a.Users);
        return query;   
    }
    
    protected virtual IQueryable<Company?> SpecifyQuerySortBy(IQueryable<Company?> query, CompanyQueryAdditions additions)
    {
        // A sort is applied only when both SortBy and SortMode are set. If either is null, the
        // query falls back to ascending by Name.
        if (additions.SortBy is not null && additions.SortMode is not null)
        {
            // Name is the only supported SortBy; any other value throws
            // ArgumentOutOfRangeException. A SortMode outside Ascending and Descending leaves the
            // query unordered.
            if (additions.SortBy.Value == CompanySortBy.Name)
            {
                query = additions.SortMode.Value switch
                {
                    SortMode.Ascending => query.OrderBy(a => a.Name),
                    SortMode.Descending => query.OrderByDescending(a => a.Name),
                    _ => query
                };
            }
            else
                throw new ArgumentOutOfRangeException();
        }
        else
            query = query.OrderBy(a => a.Name);
        return query;   
    }
    
    protected virtual IQueryable<Company?> SpecifyQuery(IQueryable<Company?> query, CompanyQueryAdditions additions, bool isDeep)
    {
        // Ordering comes before Skip and Take so that pages are cut from a sorted sequence. For
        // example, From = 10 and Count = 5 returns the 11th through 15th companies by name.
        query = SpecifyQueryDeep(query, isDeep);
        query = SpecifyQuerySortBy(query, additions);
        if (additions.From is not null)
            query = query.Skip(additions.From.Value);
        if (additions.Count is not null)
            query = query.Take(additions.Count.Value);

        return query;
    }

    public async Task<RequestResult<Company>> UpdateCompany(Company company)
    {
        if (_cancellationToken.IsCancellationRequested)
            return new RequestResult<Company>(DbRequestStatus.Aborted, null);

        // Update marks the passed entity as Modified, so all of its columns are written on save.
        var res = dbContext.Companies.Update(company);
        await dbContext.SaveChangesAsync(_cancellationToken);
        return new RequestResult<Company>(DbRequestStatus.Ok, res.Entity);
    }

    public async Task<RequestResult<Company?>> DeleteCompany(Guid id)
    {
        if (_cancellationToken.IsCancellationRequested)
            return new RequestResult<Company?>(DbRequestStatus.Aborted, null);

        // Reads without includes; a failed or empty read becomes ValueIsMissing.
        var company = await ReadByIdAsync(id, false);
        if (!company.IsOk() || company.Payload is null)
            return new RequestResult<Company?>(DbRequestStatus.ValueIsMissing, null);
        
        
        var result = dbContext.Companies.Remove(company.Payload);
        await dbContext.SaveChangesAsync(_cancellationToken);
        
        // On success, returns the read result from ReadByIdAsync, not a new wrapper around the
        // removed entry.
        return result is null
            ? new RequestResult<Company?>(DbRequestStatus.ValueIsMissing, null)
            : company;
    }

    /// <summary>
    /// Exposes the protected method names as strings via nameof, so the strings change if a method
    /// is renamed.
    /// </summary>
    public static class PrivateNames
    {
        public static string SpecifyQueryDeep =>
            nameof(SpecifyQueryDeep);
        public static string SpecifyQuerySortBy =>
            nameof(SpecifyQuerySortBy);
        public static string SpecifyQuery =>
            nameof(SpecifyQuery);
    }
    
}
