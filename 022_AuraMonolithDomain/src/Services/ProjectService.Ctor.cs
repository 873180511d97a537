using Aura.Monolith.Domain.Configurations;
using Aura.API.Contract;
using Aura.Models.Entities.Project;
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Entitites;
using Aura.Monolith.Domain.Hub;
using Aura.Monolith.Domain.Repositories;
using Aura.Monolith.Domain.Services.Entities;
using Aura.Util;
using Aura.Util.Services.Files;
using Microsoft.Extensions.Configuration;
using NLog;

namespace Aura.Monolith.Domain.Services
{
    /// <summary>
    /// The dependencies the other pieces of ProjectService use, and the open call its handlers make
    /// (ProjectService.SaveCopyAndGetProjects holds a constructor over types that exist nowhere and stays out of the build).
    /// </summary>
    public partial class ProjectService : IProjectService
    {
        private readonly IProjectRepository _projectRepository;
        private readonly IPlasticRepository _plasticRepository;
        private readonly ICompositeRepository _compositeRepository;
        private readonly IExtruderPRepository _extruderPRepository;
        private readonly IExtruderCRepository _extruderCRepository;
        private readonly ISlotRepository _slotRepository;
        private readonly ISlotExtruderMaterialRepository _slotExtruderMaterialRepository;
        private readonly IPrinterPropertiesRepository _printerPropertiesRepository;
        private readonly IProfileRepository _profileRepository;
        private readonly IProfileGroupRepository _profileGroupRepository;
        private readonly IProfileMaterialRepository _profileMaterialRepository;
        private readonly ISettingSetRepository _settingSetRepository;
        private readonly ITypedProfileRepository _typedProfileRepository;
        private readonly IFileService _fileService;
        private readonly ISettingsHubService _hubService;
        private readonly IUserServiceM _userService;
        private readonly ICloudSettingsConfigurationService _cloudSettingsConfigurationService;
        private readonly CloudServiceSetttings _cloudServiceSetttings;
        private readonly ICancellationService _cancellationService;

        private CancellationToken CancellationToken => _cancellationService.CancellationToken;

        public ProjectService(IProjectRepository projectRepository, IPlasticRepository plasticRepository, ICompositeRepository compositeRepository,
            IExtruderPRepository extruderPRepository, IExtruderCRepository extruderCRepository, ISlotRepository slotRepository,
            ISlotExtruderMaterialRepository slotExtruderMaterialRepository, IPrinterPropertiesRepository printerPropertiesRepository,
            IProfileRepository profileRepository, IProfileGroupRepository profileGroupRepository, IProfileMaterialRepository profileMaterialRepository,
            ISettingSetRepository settingSetRepository, ITypedProfileRepository typedProfileRepository, IFileService fileService,
            ISettingsHubService hubService, IUserServiceM userService, ICloudSettingsConfigurationService cloudSettingsConfigurationService,
            IConfiguration configuration, ICancellationService cancellationService)
        {
            _projectRepository = projectRepository;
            _plasticRepository = plasticRepository;
            _compositeRepository = compositeRepository;
            _extruderPRepository = extruderPRepository;
            _extruderCRepository = extruderCRepository;
            _slotRepository = slotRepository;
            _slotExtruderMaterialRepository = slotExtruderMaterialRepository;
            _printerPropertiesRepository = printerPropertiesRepository;
            _profileRepository = profileRepository;
            _profileGroupRepository = profileGroupRepository;
            _profileMaterialRepository = profileMaterialRepository;
            _settingSetRepository = settingSetRepository;
            _typedProfileRepository = typedProfileRepository;
            _fileService = fileService;
            _hubService = hubService;
            _userService = userService;
            _cloudSettingsConfigurationService = cloudSettingsConfigurationService;
            _cloudServiceSetttings = cloudSettingsConfigurationService.GetSectionCloudSettings(configuration);
            _cancellationService = cancellationService;
        }

        public async Task<RequestResult<Project>> OpenProjectAsync(Guid projectId, bool uploadFlag = false)
        {
            LogManager.GetCurrentClassLogger().WithProperty(nameof(projectId), projectId).Info("Opening project");

            return await _projectRepository.ReadAsync(projectId, CancellationToken, true);
        }

        /// <summary>
        /// A plastic of the imported file as a project copy under a new id, marked as the project's
        /// temporary cache; an approved template with the same id is recorded as its original (the
        /// copy gets a key of its own: the key identifies the row).
        /// </summary>
        private static Plastic MapImportedPlasticAsTemp(Guid companyId, Guid userId, Guid projectId, Models.Entities.Plastic importedPlastic,
            IReadOnlyDictionary<Guid, Plastic> existingApprovedPlastics)
        {
            var plastic = Plastic.FromAuraModel(new ScopedId(Guid.NewGuid(), companyId, userId, projectId), importedPlastic, false);
            if (existingApprovedPlastics.TryGetValue(importedPlastic.Id, out var template))
                plastic.OriginalApTemplateId = template.Id;
            plastic.SourceType = Plastic.PlasticSourceType.TempProjectCache;
            plastic.SourceProjectId = projectId;
            return plastic;
        }

        /// <summary>
        /// The same for a composite.
        /// </summary>
        private static Composite MapImportedCompositeAsTemp(Guid companyId, Guid userId, Guid projectId, Models.Entities.Composite importedComposite,
            IReadOnlyDictionary<Guid, Composite> existingApprovedComposites)
        {
            var composite = Composite.FromAuraModel(new ScopedId(Guid.NewGuid(), companyId, userId, projectId), importedComposite, false);
            if (existingApprovedComposites.TryGetValue(importedComposite.Id, out var template))
                composite.OriginalApTemplateId = template.Id;
            composite.SourceType = Composite.CompositeSourceType.TempProjectCache;
            composite.SourceProjectId = projectId;
            return composite;
        }

        /// <summary>
        /// The same for a printer, with its extruders, slots (holding the file's slot materials of
        /// each) and settings sets, each under a new id too; the ids these rows name one another by
        /// follow, and so do the plastic and composite ids (materialIds: file id to project copy id).
        /// </summary>
        private static Task<PrinterProperties> MapImportedPrinterAsTemp(Guid companyId, Guid userId, Guid projectId, Models.Entities.Printer importedPrinter,
            IReadOnlyDictionary<Guid, PrinterProperties> existingApprovedPrinterProperties, IEnumerable<SlotExtruderMaterial> importedSems,
            IEnumerable<SettingsSet> importedSettingsSets, IEnumerable<KeyValuePair<Guid, Guid>> materialIds)
        {
            var printer = PrinterProperties.FromAuraModel(new ScopedId(Guid.NewGuid(), companyId, userId, projectId), importedPrinter, false);
            if (existingApprovedPrinterProperties.TryGetValue(importedPrinter.Id, out var template))
                printer.OriginalApTemplateId = template.Id;
            printer.SourceType = PrinterProperties.PrinterPropertiesSourceType.TempProjectCache;
            printer.SourceProjectId = projectId;

            var ids = new Dictionary<Guid, Guid>(materialIds);
            ScopedId NewId(Guid id) => new(ids[id] = Guid.NewGuid(), companyId, userId, projectId);
            Guid? Mapped(Guid? id) => id != null && ids.TryGetValue(id.Value, out var mapped) ? mapped : id;
            printer.ExtruderPs = importedPrinter.ExtruderPs.Select(a => ExtruderP.FromAuraModel(NewId(a.Id), a, printer.Key, printer.Id)).ToList();
            printer.ExtruderCs = importedPrinter.ExtruderCs.Select(a => ExtruderC.FromAuraModel(NewId(a.Id), a, printer.Key, printer.Id)).ToList();
            printer.Slots = importedPrinter.Slots.Select(a =>
            {
                var slot = Slot.FromAuraModel(NewId(a.Id), a, printer.Key, printer.Id);
                slot.SlotExtruderMaterials = importedSems.Where(s => s.SlotId == a.Id).Select(s => SlotExtruderMaterialEntity.Create(NewId(s.Id),
                    Mapped(s.PlasticId), Mapped(s.CompositeId), Mapped(s.ExtruderCId), Mapped(s.ExtruderPId), slot.Id, printer.Id, slot.Key)).ToList();
                return slot;
            }).ToList();
            printer.SettingSets = importedSettingsSets.Where(a => a.PrinterId == importedPrinter.Id).Select(a => SettingSet.Create(NewId(a.Id), printer.Id,
                printer.Key, a.ProfileId, a.ProfileGroupId, Mapped(a.Inset0SemId), Mapped(a.InsetXpSemId), Mapped(a.InfillPSemId), Mapped(a.InfillPCellularSemId),
                Mapped(a.SupportSemId), Mapped(a.SupportInterfaceSemId), Mapped(a.BrimSemId), Mapped(a.SkirtSemId), Mapped(a.InsetXfSemId), Mapped(a.InfillFSemId))).ToList();
            return Task.FromResult(printer);
        }

        /// <summary>
        /// A slot material of an imported printer as the project data holds it: under the project.
        /// </summary>
        private static SlotExtruderMaterialEntity MapImportedSlotExtruderMaterialForProjectData(SlotExtruderMaterialEntity sem) =>
            sem.DeepCopy(new ScopedId(sem.Id, sem.CompanyId, sem.UserId, sem.ProjectId));

        /// <summary>
        /// For each material slot of the selected settings set, the source slot material that the
        /// imported settings set names in the same place.
        /// </summary>
        private static Dictionary<Guid, SlotExtruderMaterial> BuildSourceSemsByTargetSemId(IEnumerable<SlotExtruderMaterial> sourceSems,
            SettingsSet sourceSettingsSet, SettingsSet targetSettingsSet)
        {
            var sourceById = sourceSems.GroupBy(a => a.Id).ToDictionary(g => g.Key, g => g.First());
            var pairs = new (Guid? Source, Guid? Target)[]
            {
                (sourceSettingsSet.Inset0SemId, targetSettingsSet.Inset0SemId), (sourceSettingsSet.InsetXpSemId, targetSettingsSet.InsetXpSemId),
                (sourceSettingsSet.InfillPSemId, targetSettingsSet.InfillPSemId), (sourceSettingsSet.InfillPCellularSemId, targetSettingsSet.InfillPCellularSemId),
                (sourceSettingsSet.SupportSemId, targetSettingsSet.SupportSemId), (sourceSettingsSet.SupportInterfaceSemId, targetSettingsSet.SupportInterfaceSemId),
                (sourceSettingsSet.BrimSemId, targetSettingsSet.BrimSemId), (sourceSettingsSet.SkirtSemId, targetSettingsSet.SkirtSemId),
                (sourceSettingsSet.InsetXfSemId, targetSettingsSet.InsetXfSemId), (sourceSettingsSet.InfillFSemId, targetSettingsSet.InfillFSemId),
            };
            var result = new Dictionary<Guid, SlotExtruderMaterial>();
            foreach (var (source, target) in pairs)
            {
                if (source.HasValue && target.HasValue && sourceById.TryGetValue(source.Value, out var sem))
                    result[target.Value] = sem;
            }
            return result;
        }
    }
}
