/*
 * Stores and reads material consumption records for a source through the shared PrintingDbContext,
 * and wraps each outcome in a RequestResult with a DbRequestStatus. Every method first checks the
 * cancellation token and returns Cancelled without touching the database if it is already set.
 * DeleteAsync builds on ReadByIdsAsync, so the records it removes and returns are exactly the ones
 * that lookup found.
 */
using Aura.Printing.Domain.Entities;
using Aura.Printing.Domain.Repositories;
using Aura.Printing.Infrastructure.Data;
using Microsoft.EntityFrameworkCore;
using Aura.Util;

namespace Aura.Printing.Infrastructure.Repositories
{
    public class MaterialConsumptionRepository : IMaterialConsumptionRepository
    {
        private readonly PrintingDbContext _monolithDbContext;

        public MaterialConsumptionRepository(PrintingDbContext monolithDbContext)
        {
            _monolithDbContext = monolithDbContext;
        }

        public async Task<RequestResult<List<MaterialConsumption>>> CreateAsync(
            IEnumerable<MCData> msDatas,
            Guid sourceId,
            CancellationToken cancellationToken)
        {
            if (cancellationToken.IsCancellationRequested)
                return new(DbRequestStatus.Cancelled);

            // Each MCData item becomes a new record with a fresh Guid and the shared sourceId.
            // Each record is saved in its own SaveChangesAsync call, so if a later save throws,
            // the earlier records stay stored. An empty input saves nothing and gives Ok with an
            // empty list.
            List<MaterialConsumption> res = new List<MaterialConsumption>();
            foreach (MCData e in msDatas)
            {
                MaterialConsumption mc = new(
                    Guid.NewGuid(),
                    sourceId,
                    e.MaterialName,
                    e.ExtruderIndex,
                    e.Count,
                    e.MaterialType);
                var added = await _monolithDbContext.MaterialConsumptions.AddAsync(mc, cancellationToken).AsTask();
                await _monolithDbContext.SaveChangesAsync(cancellationToken);
                res.Add(added.Entity);
            }
            
            return new(DbRequestStatus.Ok, res);
        }

        public async Task<RequestResult<IEnumerable<MaterialConsumption>>> DeleteAsync(
            IEnumerable<Guid> ids,
            CancellationToken cancellationToken)
        {
            if (cancellationToken.IsCancellationRequested)
                return new(DbRequestStatus.Cancelled);
            
            var mcs = await ReadByIdsAsync(ids, cancellationToken);
            // A failed or empty lookup, such as ids that match no record, is reported as NoEntry,
            // and nothing is removed.
            if (!mcs.IsOk() || mcs.Payload == null || !mcs.Payload.Any())
                return new(DbRequestStatus.NoEntry);

            _monolithDbContext.MaterialConsumptions.RemoveRange(mcs.Payload);
            await _monolithDbContext.SaveChangesAsync(cancellationToken);

            return new(DbRequestStatus.Ok, mcs.Payload);
        }

        public async Task<RequestResult<MaterialConsumption>> ReadByIdAsync(
            Guid id,
            CancellationToken cancellationToken)
        {
            if (cancellationToken.IsCancellationRequested)
                return new(DbRequestStatus.Cancelled);

            // SingleOrDefaultAsync gives null when no record has the id and the status is still
            // Ok, so callers must check the payload.
            var mc = await _monolithDbContext.MaterialConsumptions
                .SingleOrDefaultAsync(a => a.Id == id, cancellationToken);
            
            return new(
                DbRequestStatus.Ok, 
                mc);
        }

        public async Task<RequestResult<IEnumerable<MaterialConsumption>>> ReadByIdsAsync(
            IEnumerable<Guid> ids, 
            CancellationToken cancellationToken)
        {
            if (cancellationToken.IsCancellationRequested)
                return new(DbRequestStatus.Cancelled);

            // ToList runs the query at once, so the payload is a filled list, and ids with no
            // matching record are simply left out.
            var mcs = _monolithDbContext.MaterialConsumptions
                .Where(a => ids.Contains(a.Id))
                .ToList();
            
            return new(
                DbRequestStatus.Ok, 
                mcs);
        }
    }
}
