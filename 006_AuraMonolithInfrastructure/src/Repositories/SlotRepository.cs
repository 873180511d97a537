/*
 * Stores Slot rows through MonolithDbContext. CreateAsync builds slots with Slot.Create and saves
 * them at once, and every other write method also saves before returning. Reads filter by company,
 * user, printer or scoped id, and the company reads keep only rows without a project.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Aura.API.Contract;
using Aura.Monolith.Infrastructure.Data;
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Repositories;
using Microsoft.EntityFrameworkCore;

namespace Aura.Monolith.Infrastructure.Repositories
{
    public class SlotRepository : ISlotRepository
    {
        /// <summary>
        /// Virtual so that a subclass made with the protected constructor, which leaves it unset,
        /// can provide the context.
        /// </summary>
        protected virtual MonolithDbContext _monolithDbContext { get; }

        protected SlotRepository()
        {
        }

        public SlotRepository(MonolithDbContext monolithDbContext)
        {
            _monolithDbContext = monolithDbContext;
        }

        public async Task<Slot> CreateAsync(ScopedId targetId, Guid printerId, int index, int printerKey)
        {
            // Slot.Create turns the scope, printer, index and printer key into the entity, and the
            // saved instance is returned to the caller.
            var slot = Slot.Create(targetId, printerId, index, printerKey);
            await _monolithDbContext.Slots.AddAsync(slot);
            await _monolithDbContext.SaveChangesAsync();
            return slot;
        }

        public async Task ApplyChangesAsync(Slot slot, Slot changes)
        {
            // Copies scalar values from changes onto the entry of slot, letting EF Core mark the
            // changed properties before saving.
            _monolithDbContext.Entry(slot).CurrentValues.SetValues(changes);
            await _monolithDbContext.SaveChangesAsync();
        }

        public async Task UpdateAsync(Slot slot)
        {
            _monolithDbContext.Slots.Update(slot);
            await _monolithDbContext.SaveChangesAsync();
        }

        public async Task UpdateAsync(IEnumerable<Slot> slots)
        {
            _monolithDbContext.Slots.UpdateRange(slots);
            await _monolithDbContext.SaveChangesAsync();
        }

        public async Task DeleteAsync(Slot slot)
        {
            _monolithDbContext.Slots.Remove(slot);
            await _monolithDbContext.SaveChangesAsync();
        }

        public async Task DeleteAsync(IEnumerable<Slot> slots)
        {
            _monolithDbContext.Slots.RemoveRange(slots);
            await _monolithDbContext.SaveChangesAsync();
        }

        public async Task<IEnumerable<Slot>> ReadByCompanyIdAsync(Guid companyId)
        {
            // Unlike the next method, there is no user filter, so slots of every user in the
            // company come back, still limited to project-free ones.
            var companySlot = await _monolithDbContext.Slots
                .Where(a => a.CompanyId == companyId)
                .Where(a => a.ProjectId == null)
                .ToListAsync();

            return companySlot;
        }
        
        public async Task<IEnumerable<Slot>> ReadByCompanyAndUserIdAsync(Guid companyId, Guid userId)
        {
            var companySlot = await _monolithDbContext.Slots
                .Where(a => a.CompanyId == companyId)
                .Where(a => a.UserId == userId)
                .Where(a => a.ProjectId == null)
                .ToListAsync();

            return companySlot;
        }

        public IEnumerable<Slot> ReadByPrinterId(ScopedId printerId)
        {
            // Deferred query: both filters run when the caller enumerates the result, and this
            // context must still be alive then.
            return _monolithDbContext.Slots
                .Where(a => a.PrinterId == printerId.Id)
                .Where(printerId.ToScopeEqualityExpression<Slot>());
        }
        
        public async Task<Slot?> ReadByIdAsync(ScopedId id)
        {
            // Returns null when nothing matches; throws if the expression matches several slots.
            var slot = await _monolithDbContext.Slots
                .SingleOrDefaultAsync(id.ToEqualityExpression<Slot>());

            return slot;
        }

        public static class PrivateNames
        {
            /// <summary>
            /// Returns the protected member's name via nameof.
            /// </summary>
            public static string _monolithDbContext => nameof(_monolithDbContext);
        }
    }
}
