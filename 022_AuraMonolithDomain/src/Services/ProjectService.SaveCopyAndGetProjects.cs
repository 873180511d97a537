/*
 * Saves, copies and reads projects through repositories, and wraps most calls in
 * ExecuteAsync.CheckUiThread with the payload returned inside a RequestResult. A save first fixes
 * the project id. It then writes the settings set, the printer and the designs at the same time.
 * After that it records the current design revision and finally upserts the project row, using the
 * ids the earlier writes returned. A copy reads the source project, duplicates it with CopyProject
 * and sends the duplicate down the same save path. Design files are pulled from the context's
 * storage repository into a zip archive built in memory.
 */
using Aura.API.Contract.Internal;
using Aura.Models.Entities.Project;
using Aura.Monolith.Domain.Repositories;
using Aura.Util;
using AutoMapper;
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Threading.Tasks;
using ExecutionContext = Aura.API.Contract.Internal.ExecutionContext;

namespace Aura.Monolith.Domain.Services
{
    public partial class ProjectService : IProjectService
    {
        private readonly IProjectRepository _projectRepository;
        private readonly ISettingSetReadService _settingSetReadService;
        private readonly IResourceRepository _resourceRepository;
        private readonly IYieldAnalysisRepository _yieldAnalysisRepository;
        private readonly IMapper _mapper;
        private readonly ICancellationService _cancellationService;
        /// <summary>
        /// The token is read from the cancellation service on every access rather than being cached
        /// in a field.
        /// </summary>
        private System.Threading.CancellationToken CancellationToken
        {
            get
            {
                return this._cancellationService.CancellationToken;
            }
        }
        public ProjectService(IProjectRepository projectRepository, ISettingSetReadService settingSetReadService, IResourceRepository resourceRepository, IYieldAnalysisRepository yieldAnalysisRepository, IMapper mapper, ICancellationService cancellationService)
        {
            _projectRepository = projectRepository;
            _settingSetReadService = settingSetReadService;
            _resourceRepository = resourceRepository;
            _yieldAnalysisRepository = yieldAnalysisRepository;
            _mapper = mapper;
            _cancellationService = cancellationService;
        }
        public async Task<Aura.Util.RequestResult<Aura.Monolith.Domain.Entities.Project>> SaveProjectAsync(ExecutionContext context, Aura.Monolith.Domain.Entities.Project project)
        {
            return await ExecuteAsync.CheckUiThread(async () =>
            {
                // An empty ProjectId marks a new project and gets a fresh Guid, while an existing
                // id is kept so the upserts update that project. The id is written back onto the
                // project before any repository call, so those calls and the returned Data all
                // carry the final id.
                Guid projectId = project.ProjectId == Guid.Empty ? Guid.NewGuid() : project.ProjectId;
                project.ProjectId = projectId;
                // All three writes start before any await, so they run concurrently; each is
                // awaited only afterwards.
                Task<Guid> settingsSetIdTask = _settingSetReadService.AddOrUpdateAsync(project.SettingsSet.Map());
                Task<Guid> printerIdTask = _resourceRepository.AddOrUpdatePrinterAsync(project.Printer);
                Task<IEnumerable<Guid>> designRevisionsIdListTask = _projectRepository.AddOrUpdateDesignsAsync(context, project);
                var settingsSetId = await settingsSetIdTask;
                var printerId = await printerIdTask;
                var designRevisionsIdList = await designRevisionsIdListTask;
                // This step needs the design revision ids, so it can only run once the design
                // write above has finished.
                Task<Guid> upsertCurrentDesignRevisionTask = _projectRepository.UpsertCurrentDesignRevisionAsync(context, projectId, designRevisionsIdList);
                var upsertCurrentDesignRevisionResult = await upsertCurrentDesignRevisionTask;
                // The project row is written last because it references the printer, settings set
                // and design ids produced by the earlier steps.
                Task<Guid> upsertProject = _projectRepository.UpsertProjectAsync(context, project, projectId, printerId, settingsSetId, designRevisionsIdList);
                await upsertProject;
                return new Aura.Util.RequestResult<Aura.Monolith.Domain.Entities.Project>()
                {
                    Data = project
                };
            });
        }
        /// <summary>
        /// This method does not call CheckUiThread itself; that wrapping happens inside
        /// SaveProjectAsync. The returned Guid is whatever ProjectId the save settled on for the
        /// copy.
        /// </summary>
        public async Task<RequestResult<Guid>> CopyProjectAsync(ExecutionContext context, Guid sourceProjectId)
        {
            var originalProject = await _projectRepository.ReadByIdAsync(context, sourceProjectId);
            var copiedProject = originalProject.CopyProject();
            var result = await SaveProjectAsync(context, copiedProject);

            return new RequestResult<Guid>
            {
                Data = result.Data.ProjectId,
            };
        }

        public async Task<RequestResult<IAsyncEnumerable<Aura.Monolith.Domain.Entities.Project>>> GetProjectsAsync(ExecutionContext context)
        {
            return await ExecuteAsync.CheckUiThread(async () =>
            {
                var projectsResult = await _projectRepository.GetProjectsAsync(context);

                return new RequestResult<IAsyncEnumerable<Monolith.Domain.Entities.Project>>()
                {
                    Data = projectsResult
                };
            });
        }
        public async Task<RequestResult<IAsyncEnumerable<ProjectDto>>> GetProjectsInfoAsync(ExecutionContext context)
        {
            return await ExecuteAsync.CheckUiThread(async () =>
            {
                var projectsResult = await _projectRepository.GetProjectsInfoAsync(context);

                return new RequestResult<IAsyncEnumerable<ProjectDto>>()
                {
                    Data = projectsResult
                };
            });
        }
        /// <summary>
        /// Each zip entry is named "{projectId}-{file name}", and the same string is used as the
        /// key when fetching the file from storage. For example, a design file "part.stl" in
        /// project P is both stored and zipped as "P-part.stl".
        /// </summary>
        public async Task<RequestResult<byte[]>> GetCompressedProjectDesignFilesAsync(ExecutionContext context, Guid projectId)
        {
            return await ExecuteAsync.CheckUiThread(async () =>
            {
                byte[] CompressedProjectDesignFiles;
                // The 2048-byte capacity is only a starting size, and the stream grows as entries
                // are written.
                using (var memoryStreamCompressed = new System.IO.MemoryStream(2048))
                {
                    using (var compressedArchive = new ZipArchive(memoryStreamCompressed, ZipArchiveMode.Create))
                    {
                        var project = await ReadProjectAsync(context, projectId);

                        // FileStructure is asserted non-null here, so a project without one throws
                        // at this point.
                        foreach (var designRevision in project.FileStructure!.CurrentDesignRevisions)
                        {
                            string fileName = $"{projectId}-{designRevision.FileStructure.FileSpecification.FileName}";
                            var file = compressedArchive.CreateEntry(fileName);
                            // In Create mode a ZipArchive allows only one open entry stream at a
                            // time. The entry stream is therefore filled by storage and disposed
                            // before the next entry is created.
                            System.IO.Stream stream = file.Open();
                            await context.StorageRepository.GetFileAsync(fileName, System.IO.FileMode.Open, stream);
                            await stream.DisposeAsync();
                        }
                    }

                    // The archive is complete once disposed; copy only the written bytes
                    CompressedProjectDesignFiles = memoryStreamCompressed.ToArray();
                }
                return new RequestResult<byte[]>()
                {
                    Data = CompressedProjectDesignFiles
                };
            });
        }
        /// <summary>
        /// Data is nullable, and the repository's value is passed through as is, including null.
        /// </summary>
        public async Task<RequestResult<Monolith.Domain.Entities.Project?>> GetProjectAsync(ExecutionContext context, Guid projectId)
        {
            return await ExecuteAsync.CheckUiThread(async () =>
            {
                var projectResult = await _projectRepository.GetProjectAsync(context, projectId);

                return new RequestResult<Monolith.Domain.Entities.Project?>()
                {
                    Data = projectResult
                };
            });
        }
    }
}
