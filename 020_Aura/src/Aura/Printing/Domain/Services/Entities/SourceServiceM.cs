/*
 * Manages print sources, each a stored G-code file with an optional project file, its repository
 * record, and print data extracted from the upload. Creation writes the code file, extracts
 * duration, material use and printer model, saves the record and consumption rows, adds one to the
 * user's source count and notifies the hub. Every edit path ends in one of the two UpdateAsync
 * overloads, which save through the repository and send a hub update only when the save succeeds.
 * Deletion is refused while a linked job has no Order; otherwise it removes jobs and files,
 * detaches archived jobs, subtracts one from the count and notifies before deleting the record.
 */
using Aura.Printing.Domain.Entities;
using Aura.Printing.Domain.Hub;
using Aura.Printing.Domain.Repositories;
using Aura.Util;
using Aura.Util.Services.Files;
using Microsoft.AspNetCore.Http;

namespace Aura.Printing.Domain.Services.Entities;

public record UpdateCodeData(Guid SourceId, IFormFile ContentCode, string GCodeExtension);
public record UpdateProjectData(Guid SourceId, IFormFile? ContentProject, string? AuProjExtension);
public record UpdateSourcesUserData(IEnumerable<Source> Sources, Guid NewUserId);
public class SourceServiceM(
    ISourceRepository sourceRepository,
    IJobRepository jobRepository,
    IJobArchieveRepository jobArchieveRepository,
    IMaterialConsumptionRepository materialConsumptionRepository,
    ICancellationService cancellationService,
    IFileService fileService,
    IPrintingHubService hubService,
    IJobServiceM jobService,
    IJobArchieveServiceM jobArchieveService,
    IUserStatServiceM userStatService,
    IPrintDataExtractor printDataExtractor)
    : ISourceServiceM
{
    /// <summary>
    /// Evaluated on every access, so each call passes the token the cancellation service holds at
    /// that moment.
    /// </summary>
    private CancellationToken CancellationToken => cancellationService.CancellationToken;

    /// <summary>
    /// Deltas for UpdateSourcesCountAsync: creation adds 1 and deletion adds -1.
    /// </summary>
    private const int ADD_ONE = 1;
    private const int DEL_ONE = -1;
    public async Task<RequestResult<Source>> CreateAsync(CreateSourceData data)
    {
        // An empty code upload is rejected before any file is written.
        if (data.ContentCode.Length == 0)
            return new RequestResult<Source>(DbRequestStatus.BadRequest);

        // A null path means the write produced nothing, so no record is created.
        var codePath = await fileService.WriteToAsync(data.ContentCode, data.GCodeExtension, CancellationToken);
        if (codePath == null)
            return new RequestResult<Source>(DbRequestStatus.BadRequest);

        // Extraction reads the uploaded form file, not the written copy, and any of the three
        // values may be null.
        var (duration, materialConsumptions, printerModel) = await printDataExtractor.GetPrintData(data.ContentCode);

        String? projectPath = null;
        // A missing or zero-length project upload leaves projectPath null.
        if (data.ContentProject is not null && data.ContentProject.Length > 0)
            projectPath = await fileService.WriteToAsync(data.ContentProject, data.AuProjExtension, CancellationToken);

        var result = await sourceRepository.CreateAsync(
                data.CompanyId,
                data.UserId,
                codePath,
                data.ContentCode.FileName,
                projectPath,
                data.ContentProject?.FileName,
                duration,
                printerModel,
                data.GroupId,
                data.ContentCode.Length,
                data.ContentProject?.Length,
                CancellationToken);

        // Any repository failure is reported as BadRequest, whatever status the repository gave.
        if (!result.IsOk() || result.Payload is null)
            return new RequestResult<Source>(DbRequestStatus.BadRequest);

        if (materialConsumptions != null)
        {
            var createdMc = await materialConsumptionRepository.CreateAsync(
                materialConsumptions,
                result.Payload.Id,
                CancellationToken);
            // If the consumption rows fail to save, creation still succeeds and the source is
            // returned without them.
            if (createdMc.IsOk() && createdMc.Payload != null)
            {
                result.Payload.SetMaterialConsumptions(createdMc.Payload);
            }
        }
        await userStatService.UpdateSourcesCountAsync(data.UserId, ADD_ONE);
        hubService.OnAddJobSource(result.Payload);
        return result;
    }

    public virtual async Task<RequestResult<Source>> UpdateCodeAsync(UpdateCodeData data)
    {
        var sourceResult = await sourceRepository.ReadAsync(data.SourceId, CancellationToken, true);
        if (!sourceResult.IsOk() || sourceResult.Payload is null)
            return sourceResult;
        
        // The new file is written before the old one is deleted, so a failed write leaves the
        // stored file and record unchanged.
        var codePath = await fileService.WriteToAsync(data.ContentCode, data.GCodeExtension, CancellationToken);
        if (codePath == null)
            return new RequestResult<Source>(DbRequestStatus.BadRequest);

        fileService.DeleteFile(sourceResult.Payload.CodePath);

        // Old consumption rows are deleted by id and replaced from the fresh extraction; if
        // extraction finds none, the source ends up with none.
        var mcToDeleteIds = sourceResult.Payload.MaterialConsumptions.Select(a => a.Id).ToList();
        if (mcToDeleteIds.Any())
        {
            await materialConsumptionRepository.DeleteAsync(mcToDeleteIds, CancellationToken);
        }
        
        sourceResult.Payload.CodeFileName = data.ContentCode.FileName;
        sourceResult.Payload.CodePath = codePath;
        sourceResult.Payload.CodeFileSize = data.ContentCode.Length;
        // The creation time is reset on each code replacement.
        sourceResult.Payload.CreationDateTime = DateTime.UtcNow;

        var (duration, materialConsumptions, printerModel) =
            await printDataExtractor.GetPrintData(data.ContentCode);

        // A null duration or printer model keeps the previous value instead of clearing it.
        if (duration != null)
            sourceResult.Payload.PrintDuration = duration.Value;
        if (printerModel != null)
            sourceResult.Payload.PrinterModel = printerModel;

        if (materialConsumptions != null && materialConsumptions.Any())
        {
            // The result is not checked, and the new rows are not attached to the payload as they
            // are in CreateAsync.
            await materialConsumptionRepository.CreateAsync(materialConsumptions, sourceResult.Payload.Id, CancellationToken);
        }
        var updated = await UpdateAsync(sourceResult.Payload);
        if(!updated.IsOk() || updated.Payload is null)
            return updated;

        // UpdateAsync has already sent a plain update. This second notice goes to the printers
        // with jobs on the source, with ids deduplicated; for example, three jobs on two printers
        // give two ids.
        var jobs = await jobRepository.ReadByIdSourceAsync(data.SourceId,CancellationToken, false);
        if (jobs.IsOk() && jobs.Payload is not null && jobs.Payload.Any())
        {
            hubService.OnUpdateSource(sourceResult.Payload, jobs.Payload.Select(a => a.PrinterId).Distinct());
        }
        return updated;
    }
    public virtual async Task<RequestResult<Source>> UpdateProjectAsync(UpdateProjectData data)
    {
        var sourceResult = await sourceRepository.ReadAsync(data.SourceId, CancellationToken);
        if (!sourceResult.IsOk() || sourceResult.Payload is null)
            return sourceResult;

        // The old project file is deleted whenever one exists, so a request with no project
        // content clears the project.
        if (sourceResult.Payload.ProjectPath is not null && sourceResult.Payload.ProjectPath.Any())
            fileService.DeleteFile(sourceResult.Payload.ProjectPath);
        
        String? newPath = null;
        if (data.ContentProject != null)
            newPath = await fileService.WriteToAsync(data.ContentProject, data.AuProjExtension, CancellationToken);
        
        sourceResult.Payload.ProjectFileName = data.ContentProject?.FileName;
        sourceResult.Payload.ProjectFileSize = data.ContentProject?.Length;
        // Name, size and path are all set from the new upload, so all three are null when no
        // upload is given.
        sourceResult.Payload.ProjectPath = data.ContentProject == null ? null : newPath;
        return await UpdateAsync(sourceResult.Payload);
    }

    public virtual async Task<RequestResult<IEnumerable<Source>>> UpdateOwnerAsync(UpdateSourcesUserData data)
    {
        // The given entities are changed in place before they are saved, so callers see the new
        // owner even if the save fails.
        foreach (Source s in data.Sources)
        {
            s.UserId = data.NewUserId;
        }
        return await UpdateAsync(data.Sources);
    }
    public virtual async Task<RequestResult<Source>> UpdateGroupAsync(Guid sourceId, Guid? groupId)
    {
        var source = await sourceRepository.ReadAsync(sourceId, CancellationToken);
        if (!source.IsOk() || source.Payload is null)
            return source;

        source.Payload.GroupId = groupId;

        return await UpdateAsync(source.Payload);
    }

    public virtual async Task<RequestResult<IEnumerable<Source>>> UpdateGroupAsync(IEnumerable<Source> sources, Guid? groupId)
    {
        // Materialised once so the same instances that get the new group are the ones sent to the
        // repository.
        var sourcesList = sources.ToList();
        foreach (var source in sourcesList)
        {
            source.GroupId = groupId;
        }

        return await UpdateAsync(sourcesList);
    }

    public virtual async Task<RequestResult<IEnumerable<Source>>> UpdateAsync(IEnumerable<Source> sources)
    {
        var result = await sourceRepository.UpdateAsync(sources, CancellationToken);

        // A failed, null or empty result sends no hub notifications.
        if(!result.IsOk() || result.Payload is null || !result.Payload.Any())
            return result;
      
        foreach (var s in result.Payload)
        {
            hubService.OnUpdateSource(s);
        }
        return result;
    }
    public virtual async Task<RequestResult<Source>> UpdateAsync(Source source)
    {
        var result = await sourceRepository.UpdateAsync(source, CancellationToken);

        if(!result.IsOk() || result.Payload is null)
            return result;
        
        // The hub receives the entity that was passed in, not the repository's returned payload.
        hubService.OnUpdateSource(source);
        return result;
    }
    public async Task<RequestResult<Source>> DeleteAsync(Guid sourceId)
    {
        var source = await sourceRepository.ReadAsync(sourceId, CancellationToken);
        if(!source.IsOk() || source.Payload is null)
            return new RequestResult<Source>(DbRequestStatus.BadRequest);

        var jobs = await jobRepository.ReadByIdSourceAsync(sourceId, CancellationToken);
        if (jobs.IsOk() && jobs.Payload is not null && jobs.Payload.Any())
        {
            // Any job without an Order blocks deletion, and nothing has been removed at that
            // point. Jobs that all have an Order are each deleted through the job service.
            if (jobs.Payload.Any(a => !a.Order.HasValue))
            {
                return new RequestResult<Source>(DbRequestStatus.BadRequest, null, 
                    "Couldn't delete file, because there is an ongoing job associated with it");
            }
            foreach (var j in jobs.Payload)
            {
                await jobService.DeleteAsync(j);
            }  
        }

        fileService.DeleteFile(source.Payload.CodePath);
        if (source.Payload.ProjectPath != null)
            fileService.DeleteFile(source.Payload.ProjectPath);

        // Archived jobs are kept, but their SourceId is nulled so they no longer point at the
        // deleted source.
        var archJobs = await jobArchieveRepository.ReadBySourceIdAsync(sourceId);
        if (archJobs.IsOk() && archJobs.Payload is not null && archJobs.Payload.Any())
        {
            foreach (var job in archJobs.Payload)
            {
                job.SourceId = null;
            }

            await jobArchieveService.UpdateAsync(archJobs.Payload);
        }
        await userStatService.UpdateSourcesCountAsync(source.Payload.UserId, DEL_ONE);
        
        // If the job read failed, the printer list is null. The hub is notified before the record
        // is deleted, and the repository's delete result is returned.
        hubService.OnDeleteSource(source.Payload, jobs.Payload?.Select(a => a.PrinterId).Distinct());
        return await sourceRepository.DeleteAsync(sourceId, CancellationToken);
    }
}
