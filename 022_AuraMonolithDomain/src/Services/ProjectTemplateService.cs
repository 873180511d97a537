/*
 * Supplies project templates and operate modes, either from the static Defaults or built from
 * setting sets and slot extruder materials stored for a company and user. A template pairs one
 * setting set with the materials that share its PrinterId. Lookups by printer return the first
 * template whose settings set has that printer id, or null if none does.
 */
using Aura.Models.Entities.Project;
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Repositories;
using Aura.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;


namespace Aura.Monolith.Domain.Services
{
    public class ProjectTemplateService : IProjectTemplateService
    {
        private readonly ISlotExtruderMaterialRepository _slotExtruderMaterialRepository;
        private readonly ICancellationService _cancellationService;
        private readonly ISettingSetRepository _settingSetRepository;
        private System.Threading.CancellationToken CancellationToken
        {
            get
            {
                return this._cancellationService.CancellationToken;
            }
        }
        public ProjectTemplateService(ISlotExtruderMaterialRepository slotExtruderMaterialRepository, ICancellationService cancellationService, ISettingSetRepository settingSetRepository)
        {
            _slotExtruderMaterialRepository = slotExtruderMaterialRepository;
            _settingSetRepository = settingSetRepository;
            _cancellationService = cancellationService;
        }

        public IEnumerable<ProjectTemplate> GetProjectTemplates()
        {
            return Defaults.ProjectTemplates;
        }

        /// <summary>
        /// Both reads are awaited one after the other. Each setting set becomes one template
        /// holding the mapped materials with the same PrinterId, which is an empty list if none
        /// match. The outer Select is deferred, so the filtering and mapping run again each time
        /// the result is enumerated.
        /// </summary>
        public async Task<IEnumerable<ProjectTemplate>> GetProjectTemplateEntitys(Guid companyId, Guid userId)
        {
            var settingSetList = await _settingSetRepository.ReadByCompanyAndUserIdAsync(companyId, userId);
            var slotExtruderMaterialList = await _slotExtruderMaterialRepository.ReadByCompanyAndUserIdAsync(companyId, userId);
            return settingSetList.Select((a) => new Aura.Models.Entities.Project.ProjectTemplate(
                    slotExtruderMaterialList.Where((b) => b.PrinterId == a.PrinterId).ToList()
                    .Select((m) => Entitites.SlotExtruderMaterialEntity.Map(m)).ToList(),
                         Entitites.SettingSet.Map(a))
                );
        }

        public Aura.Models.Entities.Project.ProjectTemplate? GetProjectTemplate(Guid printerId)
        {

            // Returns null when no default template's settings set has this printer id.
            return Defaults.ProjectTemplates!.FirstOrDefault(a => a.SettingsSet.PrinterId == printerId);
        }

        public Aura.Models.Entities.Project.ProjectTemplate? GetProjectTemplateByUserAndCompanyId(Guid printerId, Guid userId, Guid companyId)
        {
            // This blocks on the async template read with .Result before picking the first
            // template for the printer. The companyId and userId are passed in the order
            // GetProjectTemplateEntitys expects, which differs from this method's own parameter
            // order.
            return GetProjectTemplateEntitys(companyId, userId).Result.FirstOrDefault(a => a.SettingsSet.PrinterId == printerId);
        }

        public IEnumerable<OperateMode> GetOperateModeLists()
        {
            return Defaults.OperateModes!;
        }
    }
}
