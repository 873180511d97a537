/*
 * Creates, reads, updates and deletes MonolithCompany rows through the PrintingDbContext, and
 * returns RequestResult values whose DbRequestStatus tells callers whether the call ran, was
 * cancelled or found nothing. Each method returns Cancelled before any database work when the
 * token is already cancelled. CreateAsync and DeleteAsync both go through ReadByIdAsync with
 * isDeep false, so the company they work with is loaded without including its Users.
 */
using Aura.Printing.Domain.Entities;
using Aura.Printing.Domain.Repositories;
using Aura.Printing.Infrastructure.Data;
using Microsoft.EntityFrameworkCore;
using Aura.Util;

namespace Aura.Printing.Infrastructure.Repositories
{
    public class MonolithCompanyRepository : IMonolithCompanyRepository
    {
        private readonly PrintingDbContext _monolithDbContext;

        public MonolithCompanyRepository(PrintingDbContext monolithDbContext)
        {
            _monolithDbContext = monolithDbContext;
        }

        public async Task<RequestResult<MonolithCompany?>> CreateAsync(
            MonolithCompany company, CancellationToken cancellationToken)
        {
            if (cancellationToken.IsCancellationRequested)
                return new(DbRequestStatus.Cancelled);
            
            await _monolithDbContext.MonolithCompanies.AddAsync(company, cancellationToken);
            await _monolithDbContext.SaveChangesAsync(cancellationToken);
            // The new company is read back by its id, so the result returned is that of a shallow
            // ReadByIdAsync.
            return await ReadByIdAsync(company.Id, cancellationToken, false);
        }

        public async Task<RequestResult> CreateManyAsync(IEnumerable<MonolithCompany> companies, CancellationToken cancellationToken)
        {
            if (cancellationToken.IsCancellationRequested)
                return new(DbRequestStatus.Cancelled);
            
            // All companies are added first and then written with one SaveChangesAsync. An empty
            // sequence still gives Ok.
            await _monolithDbContext.MonolithCompanies.AddRangeAsync(companies, cancellationToken);
            await _monolithDbContext.SaveChangesAsync(cancellationToken);
            return new(DbRequestStatus.Ok);
        }
        
        public async Task<RequestResult> DeleteManyAsync(
            IEnumerable<Guid> ids, CancellationToken cancellationToken)
        {
            if (cancellationToken.IsCancellationRequested)
                return new(DbRequestStatus.Cancelled);
            
            // RemoveRange runs this filter and marks each matching company deleted. Ids with no
            // company are ignored, and the result is Ok even when nothing matched.
            var r = _monolithDbContext.MonolithCompanies
                .Where(a => ids.Contains(a.Id));
            _monolithDbContext.MonolithCompanies.RemoveRange(r);
            await _monolithDbContext.SaveChangesAsync(cancellationToken);
            
            return new(DbRequestStatus.Ok);
        }

        public async Task<RequestResult<MonolithCompany?>> ReadByIdAsync(
            Guid id, CancellationToken cancellationToken, bool isDeep)
        {
            if (cancellationToken.IsCancellationRequested)
                return new(DbRequestStatus.Cancelled);

            MonolithCompany? company;

            // With isDeep true the query also includes the company's Users. Without it, the query
            // does not include them.
            if (isDeep)
            {
                company = await _monolithDbContext.MonolithCompanies
                    .Include(a => a.Users)
                    .SingleOrDefaultAsync(a => a.Id == id, cancellationToken);
            }
            else
            {
                company = await _monolithDbContext.MonolithCompanies
                    .SingleOrDefaultAsync(a => a.Id == id, cancellationToken);
            }
            
            // A missing id still yields Ok with a null payload, and SingleOrDefaultAsync throws if
            // more than one row shares the id.
            return new(DbRequestStatus.Ok, company);
        }
        
        public async Task<RequestResult<IEnumerable<Guid>>> ReadAllIdsAsync(CancellationToken cancellationToken)
        {
            if (cancellationToken.IsCancellationRequested)
                return new(DbRequestStatus.Cancelled);
            
            var companyIds = await _monolithDbContext.MonolithCompanies
                .Select(a => a.Id)
                .ToListAsync(cancellationToken);
            
            return new(
                DbRequestStatus.Ok, 
                companyIds);
        }
        
        public async Task<RequestResult<MonolithCompany?>> DeleteAsync(
            Guid id, CancellationToken cancellationToken)
        {
            if (cancellationToken.IsCancellationRequested)
                return new(DbRequestStatus.Cancelled);
            
            
            var result = await ReadByIdAsync(id, cancellationToken, false);
            // A non-Ok read or a missing company becomes NoEntry, so deleting an unknown id
            // changes nothing.
            if (!result.IsOk() || result.Payload == null)
                return new(DbRequestStatus.NoEntry);
            
            var entry = _monolithDbContext.MonolithCompanies.Remove(result.Payload);
            await _monolithDbContext.SaveChangesAsync(cancellationToken);

            return new(DbRequestStatus.Ok, entry.Entity);
        }
        
        public async Task<RequestResult<MonolithCompany?>> UpdateAsync(
            MonolithCompany company, CancellationToken cancellationToken)
        {
            if (cancellationToken.IsCancellationRequested)
                return new(DbRequestStatus.Cancelled);
            // Update attaches the given instance and marks it modified, so every column is written
            // from it, not only the ones that changed.
            var entry = _monolithDbContext.MonolithCompanies.Update(company);
            await _monolithDbContext.SaveChangesAsync(cancellationToken);
            
            return new(
                DbRequestStatus.Ok, 
                entry.Entity);
        }

    }
}
