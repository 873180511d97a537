/*
 * Wraps the notification table of the EF Core context in create, read, update and delete
 * operations that each return a RequestResult carrying a DbRequestStatus and the affected
 * entities. Every method first checks the shared cancellation token and returns a Cancelled result
 * with no value if it is already set; otherwise it queries or saves through the context and
 * returns Ok. Write methods save at once, so each call is its own unit of work. The create methods
 * read the saved rows back, while the update and delete methods hand back the objects they were
 * given. Time-based reads compare stored show times against the current UTC clock.
 */
using Microsoft.EntityFrameworkCore;
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Repositories;
using Aura.Monolith.Infrastructure.Data;
using Aura.Util;

namespace Aura.Monolith.Infrastructure.Repositories
{
    public class GlobalNotificationRepository: IGlobalNotificationRepository
    {
        private readonly MonolithDbContext _monolithDbContext;
        private readonly ICancellationService _cancellationService;

        /// <summary>
        /// Read from the service on every access rather than stored, so each call sees whatever
        /// token the service holds at that moment.
        /// </summary>
        private CancellationToken _cancellationToken => _cancellationService.CancellationToken;

        public GlobalNotificationRepository(MonolithDbContext monolithDbContext, ICancellationService cancellationService)
        {
            _monolithDbContext = monolithDbContext;
            _cancellationService = cancellationService;
        }

        public async Task<RequestResult<GlobalNotification>> CreateAsync(GlobalNotificationData data)
        {
            // Cancellation is only checked here; if the token fires later, the EF calls that
            // receive it throw OperationCanceledException instead of returning a Cancelled result.
            if (_cancellationToken.IsCancellationRequested)
            {
                return new(DbRequestStatus.Cancelled, null);
            }
            
            // Passes the default Guid as the id; the lookup below uses whatever gn.Id holds once
            // SaveChangesAsync has run.
            var gn = new GlobalNotification(default, data.Message, data.UserId, data.StartShowing, data.EndShowing);
            await _monolithDbContext.GlobalNotifications.AddAsync(gn, _cancellationToken);
            await _monolithDbContext.SaveChangesAsync(_cancellationToken);
            // Reads the row back through ReadAsync, so the returned status can still be Cancelled
            // after the row is already saved.
            return await ReadAsync(gn.Id);
        }

        public async Task<RequestResult<IEnumerable<GlobalNotification>>> CreateManyAsync(IEnumerable<GlobalNotificationData> data)
        {
            if (_cancellationToken.IsCancellationRequested)
            {
                return new(DbRequestStatus.Cancelled, null);
            }
            
            // ToList fixes the generated Guids once; without it, enumerating the Select again
            // would make new ids that would not match the saved rows.
            var objs = data.Select(a => new GlobalNotification(Guid.NewGuid(), a.Message, a.UserId, a.StartShowing, a.EndShowing)).ToList();
            await _monolithDbContext.GlobalNotifications.AddRangeAsync(objs, _cancellationToken);
            await _monolithDbContext.SaveChangesAsync(_cancellationToken);
            return await ReadByIdsAsync(objs.Select(a => a.Id));
        }

        public async Task<RequestResult<IEnumerable<GlobalNotification>>> ReadAllAsync()
        {
            if (_cancellationToken.IsCancellationRequested)
            {
                return new(DbRequestStatus.Cancelled, null);
            }
            
            var b = await _monolithDbContext.GlobalNotifications.ToListAsync(_cancellationToken);
            return new(DbRequestStatus.Ok, b);
        }

        public async Task<RequestResult<GlobalNotification?>> ReadAsync(Guid id)
        {
            if (_cancellationToken.IsCancellationRequested)
            {
                return new(DbRequestStatus.Cancelled, null);
            }
            
            // Returns Ok with a null value when no row matches, and throws if more than one row
            // has the id.
            var gn = await _monolithDbContext.GlobalNotifications.SingleOrDefaultAsync(g => g.Id == id, _cancellationToken);
            return new(DbRequestStatus.Ok, gn);
        }

        public async Task<RequestResult<IEnumerable<GlobalNotification>>> ReadByIdsAsync(IEnumerable<Guid> ids)
        {
            if (_cancellationToken.IsCancellationRequested)
            {
                return new(DbRequestStatus.Cancelled, null);
            }
            
            // The id list is sent as a set-membership filter; an empty list gives Ok with an empty
            // result. Rows come back in database order, not in the order of ids.
            var gn = await _monolithDbContext.GlobalNotifications.Where(g => ids.Contains(g.Id)).ToListAsync(_cancellationToken);
            return new(DbRequestStatus.Ok, gn);
        }

        public async Task<RequestResult<GlobalNotification>> DeleteAsync(GlobalNotification gn)
        {
            if (_cancellationToken.IsCancellationRequested)
            {
                return new(DbRequestStatus.Cancelled, null);
            }
            
            // Remove marks the entity as deleted even if the context was not tracking it, so the
            // caller's object must carry the correct key.
            _monolithDbContext.GlobalNotifications.Remove(gn);
            await _monolithDbContext.SaveChangesAsync(_cancellationToken);
            // Returns the object it was given rather than reading from the database again.
            return new(DbRequestStatus.Ok, gn);
        }

        public async Task<RequestResult<IEnumerable<GlobalNotification>>> ReadByUserIdAsync(Guid userId)
        {
            if (_cancellationToken.IsCancellationRequested)
            {
                return new(DbRequestStatus.Cancelled, null);
            }
            
            var gn = await _monolithDbContext.GlobalNotifications.Where(g => g.UserId == userId).ToListAsync(_cancellationToken);
            return new(DbRequestStatus.Ok, gn);
        }

        public async Task<RequestResult<IEnumerable<GlobalNotification>>> ReadByUserIdsAsync(IEnumerable<Guid> userIds)
        {
            if (_cancellationToken.IsCancellationRequested)
            {
                return new(DbRequestStatus.Cancelled, null);
            }
            
            var gn = await _monolithDbContext.GlobalNotifications.Where(g => userIds.Contains(g.UserId)).ToListAsync(_cancellationToken);
            return new(DbRequestStatus.Ok, gn);
        }

        public async Task<RequestResult<GlobalNotification>> UpdateAsync(GlobalNotification gn)
        {
            if (_cancellationToken.IsCancellationRequested)
            {
                return new(DbRequestStatus.Cancelled, null);
            }
            
            // Update marks every property as modified, so the whole row is written from the
            // caller's object.
            _monolithDbContext.GlobalNotifications.Update(gn);
            await _monolithDbContext.SaveChangesAsync(_cancellationToken);
            return new(DbRequestStatus.Ok, gn);
        }

        public async Task<RequestResult<IEnumerable<GlobalNotification>>> UpdateAsync(IEnumerable<GlobalNotification> gn)
        {
            if (_cancellationToken.IsCancellationRequested)
            {
                return new(DbRequestStatus.Cancelled, null);
            }
            
            _monolithDbContext.GlobalNotifications.UpdateRange(gn);
            await _monolithDbContext.SaveChangesAsync(_cancellationToken);
            return new(DbRequestStatus.Ok, gn);
        }

        public async Task<RequestResult<IEnumerable<GlobalNotification>>> DeleteAsync(IEnumerable<GlobalNotification> gn)
        {
            if (_cancellationToken.IsCancellationRequested)
            {
                return new(DbRequestStatus.Cancelled, null);
            }
            
            _monolithDbContext.GlobalNotifications.RemoveRange(gn);
            await _monolithDbContext.SaveChangesAsync(_cancellationToken);
            return new(DbRequestStatus.Ok, gn);
        }

        public async Task<RequestResult<IEnumerable<GlobalNotification>>> ReadAllExpired()
        {
            if (_cancellationToken.IsCancellationRequested)
            {
                return new(DbRequestStatus.Cancelled, null);
            }
            
            // Captured once so the query sends a single fixed instant as a parameter.
            var utcTime = DateTime.UtcNow;
            // The bound is inclusive, so a notification whose EndShowing equals the current
            // instant counts as expired here and also as relevant in ReadAllRelevantAsync.
            var gn = await _monolithDbContext.GlobalNotifications.Where(gn => gn.EndShowing <= utcTime).ToListAsync(_cancellationToken);
            return new(DbRequestStatus.Ok, gn);
        }

        public async Task<RequestResult<IEnumerable<GlobalNotification>>> ReadAllRelevantAsync()
        {
            if (_cancellationToken.IsCancellationRequested)
            {
                return new(DbRequestStatus.Cancelled, null);
            }
            
            var utcTime = DateTime.UtcNow;
            // Both ends are inclusive and share one instant: with now at 12:00, a notice shown
            // from 12:00 to 12:00 is returned.
            var gn = await _monolithDbContext.GlobalNotifications.Where(gn => gn.StartShowing <= utcTime && gn.EndShowing >= utcTime).ToListAsync(_cancellationToken);
            return new(DbRequestStatus.Ok, gn);
        }

        public async Task<RequestResult<IEnumerable<GlobalNotification>>> ReadAllRelevantAsync(DateTime from, DateTime to)
        {
            if (_cancellationToken.IsCancellationRequested)
            {
                return new(DbRequestStatus.Cancelled, null);
            }
            
            // Only StartShowing is filtered, inclusively at both ends, and EndShowing is ignored:
            // for 10:00 to 12:00, a notice starting at 09:00 and ending at 11:00 is not returned,
            // while one starting at 12:00 is.
            var gn = await _monolithDbContext.GlobalNotifications.Where(gn => gn.StartShowing >= from && gn.StartShowing <= to).ToListAsync(_cancellationToken);
            return new(DbRequestStatus.Ok, gn);
        }
    }
}
