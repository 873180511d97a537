/*
 * Stores and queries CompanyStat rows through an EF Core PrintingDbContext and wraps each outcome
 * in a RequestResult tagged with a DbRequestStatus. Every public method first checks the token
 * from the injected cancellation service. If cancellation was already requested, it returns a
 * Cancelled result with default payload and does not touch the database. The create methods assign
 * new Guid ids, save, and then reload the rows through ReadAsync or ReadByIdsAsync. The update and
 * delete methods save at once and return the entities they were given.
 */
using Aura.Printing.Domain.Entities;
using Aura.Printing.Domain.Repositories;
using Aura.Printing.Infrastructure.Data;
using Aura.Util;
using Microsoft.EntityFrameworkCore;

namespace Aura.Printing.Infrastructure.Repositories
{
    public class CompanyStatRepository : ICompanyStatRepository
    {
        private readonly PrintingDbContext _monolithDbContext;
        private readonly ICancellationService _cancellationService;
        /// <summary>
        /// The token is read from the service on each access rather than cached in the constructor.
        /// It is passed to every EF call, so a cancellation that arrives mid-operation comes out of
        /// the awaited call instead of producing a Cancelled status.
        /// </summary>
        private CancellationToken _cancellationToken => _cancellationService.CancellationToken;

        public CompanyStatRepository(PrintingDbContext monolithDbContext, ICancellationService cancellationService)
        {
            _monolithDbContext = monolithDbContext;
            _cancellationService = cancellationService;
        }

        public async Task<RequestResult<CompanyStat>> CreateAsync(CompanyStatData data)
        {
            if (_cancellationToken.IsCancellationRequested)
                return new RequestResult<CompanyStat>(DbRequestStatus.Cancelled, default, default);

            // The id is generated here, not by the database, so that ReadAsync can find the new
            // row right after the save.
            var id = Guid.NewGuid();
            var entity = new CompanyStat(id, data.CompanyId, data.JobCountWeek, data.JobCountMonth, data.JobCountYear, data.JobCountWhole, data.SourceCount, data.PrintTimeWeekS, data.PrintTimeMonthS,
                data.PrintTimeYearS, data.PrintTimeWholeS, data.PlasticConsumedGr, data.CompositeConsumedM, data.WorkloadAvg, data.UsersCount, data.PrintersCount);

            await _monolithDbContext.CompanyStats.AddAsync(entity, _cancellationToken);
            await _monolithDbContext.SaveChangesAsync(_cancellationToken);

            return await ReadAsync(id);
        }

        public async Task<RequestResult<IEnumerable<CompanyStat>>> CreateManyAsync(IEnumerable<CompanyStatData> datas)
        {
            if (_cancellationToken.IsCancellationRequested)
                return new RequestResult<IEnumerable<CompanyStat>>(DbRequestStatus.Cancelled, default, default);

            // ToList fixes the Guids once. Without it, the Select at the return would run the
            // projection again and build new entities with new ids, and ReadByIdsAsync would match
            // nothing. An empty input saves nothing and returns an empty Ok list.
            var objs = datas.Select(a => new CompanyStat(Guid.NewGuid(), a.CompanyId, a.JobCountWeek, a.JobCountMonth, a.JobCountYear, a.JobCountWhole, a.SourceCount, 
                a.PrintTimeWeekS, a.PrintTimeMonthS, a.PrintTimeYearS, a.PrintTimeWholeS, a.PlasticConsumedGr, a.CompositeConsumedM, a.WorkloadAvg, a.UsersCount, a.PrintersCount)).ToList();

            await _monolithDbContext.CompanyStats.AddRangeAsync(objs, _cancellationToken);
            await _monolithDbContext.SaveChangesAsync(_cancellationToken);

            // The rows come back in whatever order the database returns them, not in the order of
            // the input.
            return await ReadByIdsAsync(objs.Select(a => a.Id));
        }

        public async Task<RequestResult<CompanyStat>> ReadAsync(Guid id)
        {
            if (_cancellationToken.IsCancellationRequested)
                return new RequestResult<CompanyStat>(DbRequestStatus.Cancelled, default, default);

            // Returns Ok with a null payload when no row matches, so callers must check for null
            // rather than rely on the status.
            var result = await _monolithDbContext.CompanyStats.SingleOrDefaultAsync(a => a.Id == id, _cancellationToken);

            return new RequestResult<CompanyStat>(DbRequestStatus.Ok, result, default);
        }

        public async Task<RequestResult<IEnumerable<CompanyStat>>> ReadByIdsAsync(IEnumerable<Guid> ids)
        {
            if (_cancellationToken.IsCancellationRequested)
                return new RequestResult<IEnumerable<CompanyStat>>(DbRequestStatus.Cancelled, default, default);

            // The Contains filter is translated to an SQL IN list. Ids that are absent are simply
            // missing from the result, and a duplicated id does not duplicate a row.
            var result = await _monolithDbContext.CompanyStats.Where(a => ids.Contains(a.Id)).ToListAsync(_cancellationToken);

            return new RequestResult<IEnumerable<CompanyStat>>(DbRequestStatus.Ok, result, default);
        }

        public async Task<RequestResult<CompanyStat>> ReadByCompanyIdAsync(Guid companyId)
        {
            if (_cancellationToken.IsCancellationRequested)
                return new RequestResult<CompanyStat>(DbRequestStatus.Cancelled, default, default);

            // SingleOrDefault throws if two rows share the company id, so this lookup depends on
            // there being at most one stat per company. A company with no row gives Ok with null.
            var result = await _monolithDbContext.CompanyStats.Where(a => a.CompanyId == companyId).SingleOrDefaultAsync(_cancellationToken);

            return new RequestResult<CompanyStat>(DbRequestStatus.Ok, result, default);
        }

        public async Task<RequestResult<IEnumerable<CompanyStat>>> ReadByCompanyIdsAsync(IEnumerable<Guid> companyIds)
        {
            if (_cancellationToken.IsCancellationRequested)
                return new RequestResult<IEnumerable<CompanyStat>>(DbRequestStatus.Cancelled, default, default);

            var result = await _monolithDbContext.CompanyStats.Where(a => companyIds.Contains(a.CompanyId)).ToListAsync(_cancellationToken);

            return new RequestResult<IEnumerable<CompanyStat>>(DbRequestStatus.Ok, result, default);
        }

        public async Task<RequestResult<IEnumerable<Guid>>> ReadAllCompanyIdsAsync()
        {
            if (_cancellationToken.IsCancellationRequested)
                return new RequestResult<IEnumerable<Guid>>(DbRequestStatus.Cancelled, default, default);

            // Ids are not deduplicated, so a company with several rows appears once per row.
            var result = await _monolithDbContext.CompanyStats.Select(a => a.CompanyId).ToListAsync(_cancellationToken);

            return new RequestResult<IEnumerable<Guid>>(DbRequestStatus.Ok, result, default);
        }

        public async Task<RequestResult<CompanyStat>> UpdateAsync(CompanyStat stat)
        {
            if (_cancellationToken.IsCancellationRequested)
                return new RequestResult<CompanyStat>(DbRequestStatus.Cancelled, default, default);

            // Update attaches the instance if it is untracked and marks every property as
            // modified. The returned Entity is that same instance.
            var obj = _monolithDbContext.CompanyStats.Update(stat);
            await _monolithDbContext.SaveChangesAsync(_cancellationToken);

            return new RequestResult<CompanyStat>(DbRequestStatus.Ok, obj.Entity, default);
        }

        public async Task<RequestResult<IEnumerable<CompanyStat>>> UpdateAsync(IEnumerable<CompanyStat> stats)
        {
            if (_cancellationToken.IsCancellationRequested)
                return new RequestResult<IEnumerable<CompanyStat>>(DbRequestStatus.Cancelled, default, default);

            // The input is materialized once so that the instances attached by UpdateRange are the
            // same ones returned to the caller.
            var listCompanyStats = stats.ToList();
            _monolithDbContext.UpdateRange(listCompanyStats);
            await _monolithDbContext.SaveChangesAsync(_cancellationToken);

            return new RequestResult<IEnumerable<CompanyStat>>(DbRequestStatus.Ok, listCompanyStats, default);
        }

        public async Task<RequestResult<CompanyStat>> DeleteAsync(CompanyStat stat)
        {
            if (_cancellationToken.IsCancellationRequested)
                return new RequestResult<CompanyStat>(DbRequestStatus.Cancelled, default, default);

            // Remove marks the row as deleted. The returned object is the caller's instance, which
            // no longer exists in the database after the save.
            _monolithDbContext.CompanyStats.Remove(stat);
            await _monolithDbContext.SaveChangesAsync(_cancellationToken);

            return new RequestResult<CompanyStat>(DbRequestStatus.Ok, stat, default);
        }
    }
}
