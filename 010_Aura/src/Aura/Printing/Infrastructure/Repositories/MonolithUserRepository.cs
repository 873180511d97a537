/*
 * Manages MonolithUser rows in the PrintingDbContext with single and batch create, read and delete
 * methods plus an update, each returning a RequestResult tagged with a DbRequestStatus. Every
 * method returns Cancelled before any database work if the token is already cancelled. The shallow
 * reads load data in different ways: ReadByIdAsync uses AsNoTracking, while ReadByIdsAsync hands
 * back a query that has not yet run. CreateAsync and both DeleteAsync overloads build on these
 * reads, so their results depend on how each read loads data.
 */
using Aura.Printing.Domain.Entities;
using Aura.Printing.Domain.Repositories;
using Aura.Printing.Infrastructure.Data;
using Microsoft.EntityFrameworkCore;
using Aura.Util;

namespace Aura.Printing.Infrastructure.Repositories
{
    public class MonolithUserRepository : IMonolithUserRepository
    {
        private readonly PrintingDbContext _monolithDbContext;

        public MonolithUserRepository(PrintingDbContext monolithDbContext)
        {
            _monolithDbContext = monolithDbContext;
        }

        public async Task<RequestResult<MonolithUser?>> CreateAsync(
            MonolithUser user, CancellationToken cancellationToken)
        {
            if (cancellationToken.IsCancellationRequested)
                return new(DbRequestStatus.Cancelled);
            
            await _monolithDbContext.MonolithUsers.AddAsync(user, cancellationToken);
            await _monolithDbContext.SaveChangesAsync(cancellationToken);
            // The new user is read back shallowly, so the result carries the status and payload of
            // ReadByIdAsync for its id.
            return await ReadByIdAsync(user.Id, cancellationToken, false);
        }

        public async Task<RequestResult> CreateManyAsync(IEnumerable<MonolithUser> users, CancellationToken cancellationToken)
        {
            if (cancellationToken.IsCancellationRequested)
                return new(DbRequestStatus.Cancelled);

            // All users are written with one SaveChangesAsync. An empty sequence still gives Ok.
            await _monolithDbContext.MonolithUsers.AddRangeAsync(users, cancellationToken);
            await _monolithDbContext.SaveChangesAsync(cancellationToken);
            return new(DbRequestStatus.Ok);
        }

        public async Task<RequestResult> DeleteManyAsync(IEnumerable<Guid> ids, CancellationToken cancellationToken)
        {
            if (cancellationToken.IsCancellationRequested)
                return new(DbRequestStatus.Cancelled);
            
            // RemoveRange runs this filter and marks each matched user deleted. Unmatched ids are
            // ignored, and the result is Ok either way.
            var r = _monolithDbContext.MonolithUsers
                .Where(a => ids.Contains(a.Id));
            _monolithDbContext.MonolithUsers.RemoveRange(r);
            await _monolithDbContext.SaveChangesAsync(cancellationToken);
            return new(DbRequestStatus.Ok);
        }

        public async Task<RequestResult<MonolithUser?>> ReadByIdAsync(
            Guid id, 
            CancellationToken cancellationToken,
            bool isDeep)
        {
            if (cancellationToken.IsCancellationRequested)
                return new(DbRequestStatus.Cancelled);

            MonolithUser? u;
            // With isDeep true the user's MonolithCompany is loaded and the result is tracked. The
            // shallow branch reads without tracking, so changes made to that instance are not
            // picked up by a later save unless it is attached again.
            if (isDeep)
            {
                u = await _monolithDbContext.MonolithUsers
                    .Include(a => a.MonolithCompany)
                    .SingleOrDefaultAsync(a => a.Id == id, cancellationToken);
            }
            else
            {
                u = await _monolithDbContext.MonolithUsers
                    .AsNoTracking().SingleOrDefaultAsync(a => a.Id == id, cancellationToken);
            }
            
            // A missing id gives Ok with a null payload, and SingleOrDefaultAsync throws if the id
            // matches more than one row.
            return new(DbRequestStatus.Ok, u);
        }

        public async Task<RequestResult<IEnumerable<MonolithUser>>> ReadByIdsAsync(
            IEnumerable<Guid> ids, 
            CancellationToken cancellationToken,
            bool isDeep)
        {
            if (cancellationToken.IsCancellationRequested)
                return new(DbRequestStatus.Cancelled);
            
            IEnumerable<MonolithUser> users;
            // Neither branch runs the query here. The payload is an IQueryable that reads the
            // database each time it is enumerated, so it reflects the rows at that moment.
            if (isDeep)
            {
                users = _monolithDbContext.MonolithUsers
                    .Include(a => a.MonolithCompany)
                    .Where(a => ids.Contains(a.Id));
            }
            else
            {
                users = _monolithDbContext.MonolithUsers
                    .Where(a => ids.Contains(a.Id));
            }
            
            return new(DbRequestStatus.Ok, users);
        }
        
        public async Task<RequestResult<IEnumerable<Guid>>> ReadAllIdsAsync(CancellationToken cancellationToken)
        {
            if (cancellationToken.IsCancellationRequested)
                return new(DbRequestStatus.Cancelled);
            
            var userIds = await _monolithDbContext.MonolithUsers
                .Select(a => a.Id)
                .ToListAsync(cancellationToken);
            
            return new(DbRequestStatus.Ok, userIds);
        }

        public async Task<RequestResult<IEnumerable<Guid>>> ReadByCompanyIdAsync(Guid companyId, CancellationToken cancellationToken)
        {
            if (cancellationToken.IsCancellationRequested)
                return new(DbRequestStatus.Cancelled);
            
            // Only the ids of the company's users are returned. An unknown company id gives Ok
            // with an empty list.
            var userIds = await _monolithDbContext.MonolithUsers
                .Where(a => a.CompanyId == companyId)
                .Select(a => a.Id)
                .ToListAsync(cancellationToken);
            
            return new(DbRequestStatus.Ok, userIds);
        }
        
        public async Task<RequestResult<MonolithUser?>> DeleteAsync(
            Guid id, CancellationToken cancellationToken)
        {
            if (cancellationToken.IsCancellationRequested)
                return new(DbRequestStatus.Cancelled);
            
            var result = await ReadByIdAsync(id, cancellationToken, false);
            // A non-Ok read or a missing user becomes NoEntry, and nothing is deleted.
            if (!result.IsOk() || result.Payload == null)
                return new(DbRequestStatus.NoEntry);
            
            // The user came from an untracked read, so Remove attaches it and marks it deleted
            // before the save.
            var entry = _monolithDbContext.MonolithUsers.Remove(result.Payload);
            await _monolithDbContext.SaveChangesAsync(cancellationToken);

            return new(DbRequestStatus.Ok, entry.Entity);
        }
        
        public async Task<RequestResult<IEnumerable<MonolithUser>>> DeleteAsync(
            IEnumerable<Guid> ids, 
            CancellationToken cancellationToken)
        {
            if (cancellationToken.IsCancellationRequested)
                return new(DbRequestStatus.Cancelled);
            
            var result = await ReadByIdsAsync(ids, cancellationToken, false);
            // After an Ok read the payload is a query and not null, so ids that match no user lead
            // to Ok with an empty list rather than NoEntry.
            if (!result.IsOk() || result.Payload == null)
                return new(DbRequestStatus.NoEntry);

            // The query is run once into a list, so the returned sequence holds the users that
            // were removed.
            var users = await result.Payload.AsQueryable().ToListAsync(cancellationToken);
            _monolithDbContext.MonolithUsers.RemoveRange(users);
            await _monolithDbContext.SaveChangesAsync(cancellationToken);
            return new(DbRequestStatus.Ok, users);
        }

        public async Task<RequestResult<MonolithUser?>> UpdateAsync(
            MonolithUser user, CancellationToken cancellationToken)
        {
            if (cancellationToken.IsCancellationRequested)
                return new(DbRequestStatus.Cancelled);
            
            // Save errors are written to the console and then rethrown.
            try
            {
                // Update attaches the given instance and marks it modified, so all its columns are
                // written from it.
                var entry = _monolithDbContext.MonolithUsers.Update(user);
                await _monolithDbContext.SaveChangesAsync(cancellationToken);
                return new(
                    DbRequestStatus.Ok, 
                    entry.Entity);
            }
            catch(Exception e)
            {
                Console.WriteLine(e);
                // A failed update is passed on to the caller.
                throw;
            }
        }

    }
}
