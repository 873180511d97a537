/*
 * Stores SettingSet rows through MonolithDbContext. Every write method saves immediately, so each
 * call is its own save and callers need no separate commit. Reads either load a list, load a
 * single row or return a query that runs later against the same context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Aura.API.Contract;
using Aura.Monolith.Infrastructure.Data;
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Entitites;
using Aura.Monolith.Domain.Repositories;
using Microsoft.EntityFrameworkCore;

namespace Aura.Monolith.Infrastructure.Repositories
{
    public class SettingSetRepository : ISettingSetRepository
    {
        /// <summary>
        /// Virtual so that a subclass built with the protected constructor can supply the context;
        /// that constructor leaves it unset.
        /// </summary>
        protected virtual MonolithDbContext _monolithDbContext { get; }

        protected SettingSetRepository()
        {
        }

        public SettingSetRepository(MonolithDbContext monolithDbContext)
        {
            _monolithDbContext = monolithDbContext;
        }

        public async Task<SettingSet> CreateAsync(SettingSet set)
        {
            await _monolithDbContext.SettingsSets.AddAsync(set);
            await _monolithDbContext.SaveChangesAsync();
            return set;
        }

        public async Task ApplyChangesAsync(SettingSet set, SettingSet changes)
        {
            // Copies the scalar values of changes onto the entry for set, so EF Core can mark the
            // changed properties as modified before saving.
            _monolithDbContext.Entry(set).CurrentValues.SetValues(changes);
            await _monolithDbContext.SaveChangesAsync();
        }

        public async Task UpdateAsync(SettingSet set)
        {
            // Update marks every property as modified, so all columns of the row are written.
            _monolithDbContext.SettingsSets.Update(set);
            await _monolithDbContext.SaveChangesAsync();
        }

        public async Task UpdateAsync(IEnumerable<SettingSet> sets)
        {
            _monolithDbContext.SettingsSets.UpdateRange(sets);
            await _monolithDbContext.SaveChangesAsync();
        }

        public async Task DeleteAsync(SettingSet set)
        {
            _monolithDbContext.SettingsSets.Remove(set);
            await _monolithDbContext.SaveChangesAsync();
        }

        public async Task DeleteAsync(IEnumerable<SettingSet> sets)
        {
            _monolithDbContext.SettingsSets.RemoveRange(sets);
            await _monolithDbContext.SaveChangesAsync();
        }

        public async Task<IEnumerable<SettingSet>> ReadByCompanyAndUserIdAsync(Guid companyId, Guid userId)
        {
            // Keeps only rows with no ProjectId: sets held at company and user level rather than
            // per project.
            var companySettingSets = await _monolithDbContext.SettingsSets
                .Where(a => a.CompanyId == companyId)
                .Where(a => a.UserId == userId)
                .Where(a => a.ProjectId == null)
                .ToListAsync();
        
            return companySettingSets;
        }

        public IEnumerable<SettingSet> ReadByPrinterId(ScopedId printerId)
        {
            // Returned unexecuted: the filters run each time the caller enumerates the result, and
            // this context must still be alive then.
            return _monolithDbContext.SettingsSets
                .Where(a => a.PrinterId == printerId.Id)
                .Where(printerId.ToScopeEqualityExpression<SettingSet>());
        }

        public async Task<SettingSet?> ReadByIdAsync(ScopedId id)
        {
            // SingleOrDefaultAsync returns null when nothing matches and throws when more than one
            // row matches the expression.
            var set = await _monolithDbContext.SettingsSets
                .SingleOrDefaultAsync(id.ToEqualityExpression<SettingSet>());

            return set;
        }

        public async Task<SettingSet?> ReadByProjectIdAsync(Guid projectId)
        {
            // Throws if a project has more than one setting set; returns null if it has none.
            var projectSettingSet = await _monolithDbContext.SettingsSets
                .SingleOrDefaultAsync(a => a.ProjectId == projectId);
        
            return projectSettingSet;
        }

        public static class PrivateNames
        {
            /// <summary>
            /// Gives the protected member's name as a string via nameof, so the string follows a
            /// rename.
            /// </summary>
            public static string _monolithDbContext => nameof(_monolithDbContext);
        }
    }
}
