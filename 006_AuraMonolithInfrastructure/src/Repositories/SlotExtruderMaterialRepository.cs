/*
 * Stores SlotExtruderMaterialEntity rows through MonolithDbContext, saving immediately in the same
 * way as the other repositories. Writes take single entities or batches and call SaveChangesAsync
 * once per call, so a batch is saved together. Reads return either a loaded list or a deferred
 * query. DeleteByProjectIdAsync combines both steps: it loads a project's rows and then removes
 * them.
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
    public class SlotExtruderMaterialRepository : ISlotExtruderMaterialRepository
    {
        /// <summary>
        /// Virtual so that a subclass created through the protected constructor, which sets
        /// nothing, can supply the context.
        /// </summary>
        protected virtual MonolithDbContext _monolithDbContext { get; }

        protected SlotExtruderMaterialRepository()
        {
        }

        public SlotExtruderMaterialRepository(MonolithDbContext monolithDbContext)
        {
            _monolithDbContext = monolithDbContext;
        }

        public async Task CreateAsync(IEnumerable<SlotExtruderMaterialEntity> slotExtruderMaterials)
        {
            // Nothing is returned; after the save, the caller keeps the added entities themselves.
            _monolithDbContext.SlotExtruderMaterials.AddRange(slotExtruderMaterials);
            await _monolithDbContext.SaveChangesAsync();
        }

        public async Task ApplyChangesAsync(SlotExtruderMaterialEntity slotExtruderMaterial, SlotExtruderMaterialEntity changes)
        {
            // Copies scalar values from changes onto the entry of slotExtruderMaterial, so EF Core
            // can mark the changed properties before the save.
            _monolithDbContext.Entry(slotExtruderMaterial).CurrentValues.SetValues(changes);
            await _monolithDbContext.SaveChangesAsync();
        }

        public async Task UpdateAsync(SlotExtruderMaterialEntity slotExtruderMaterial)
        {
            _monolithDbContext.SlotExtruderMaterials.Update(slotExtruderMaterial);
            await _monolithDbContext.SaveChangesAsync();
        }

        public async Task UpdateAsync(IEnumerable<SlotExtruderMaterialEntity> slotExtruderMaterials)
        {
            // UpdateRange marks every property of each entity as modified, so full rows are
            // written in one save.
            _monolithDbContext.SlotExtruderMaterials.UpdateRange(slotExtruderMaterials);
            await _monolithDbContext.SaveChangesAsync();
        }

        public async Task DeleteAsync(SlotExtruderMaterialEntity slotExtruderMaterial)
        {
            _monolithDbContext.SlotExtruderMaterials.Remove(slotExtruderMaterial);
            await _monolithDbContext.SaveChangesAsync();
        }

        public async Task DeleteAsync(IEnumerable<SlotExtruderMaterialEntity> slotExtruderMaterials)
        {
            _monolithDbContext.SlotExtruderMaterials.RemoveRange(slotExtruderMaterials);
            await _monolithDbContext.SaveChangesAsync();
        }

        public async Task DeleteByProjectIdAsync(Guid projectId)
        {
            // The rows must be loaded first because RemoveRange works on entities. If none match,
            // the save below writes nothing.
            var projectExtruderSlots = await _monolithDbContext.SlotExtruderMaterials
                .Where(a => a.ProjectId == projectId)
                .ToListAsync();

            _monolithDbContext.SlotExtruderMaterials.RemoveRange(projectExtruderSlots);
            await _monolithDbContext.SaveChangesAsync();
        }

        public async Task<IEnumerable<SlotExtruderMaterialEntity>> ReadByCompanyAndUserIdAsync(Guid companyId, Guid userId)
        {
            // ProjectId == null keeps only rows held at company and user level and leaves
            // project-specific rows out.
            var companyExtruderSlots = await _monolithDbContext.SlotExtruderMaterials
                .Where(a => a.CompanyId == companyId)
                .Where(a => a.UserId == userId)
                .Where(a => a.ProjectId == null)
                .ToListAsync();

            return companyExtruderSlots;
        }


        public IEnumerable<SlotExtruderMaterialEntity> ReadByPrinterId(ScopedId printerId)
        {
            // Not executed here: the printer and scope filters run on enumeration, and this
            // context must still be alive then.
            return _monolithDbContext.SlotExtruderMaterials
                .Where(a => a.PrinterId == printerId.Id)
                .Where(printerId.ToScopeEqualityExpression<SlotExtruderMaterialEntity>());
        }

        public async Task<SlotExtruderMaterialEntity?> ReadByIdAsync(ScopedId id)
        {
            // Returns null when no row matches; SingleOrDefaultAsync throws if several rows do.
            var set = await _monolithDbContext.SlotExtruderMaterials
                .SingleOrDefaultAsync(id.ToEqualityExpression<SlotExtruderMaterialEntity>());

            return set;
        }

        public static class PrivateNames
        {
            /// <summary>
            /// Returns the protected member's name via nameof, so the string follows a rename.
            /// </summary>
            public static string _monolithDbContext => nameof(_monolithDbContext);
        }
    }
}
