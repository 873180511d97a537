/*
 * Moves a user's projects from repository rows into the file-based project store, then deletes the
 * moved rows. Handle reads the user's rows and loads the existing index keyed by ProjectId. For
 * each row that has ProjectData, it keeps a stored snapshot if that snapshot has any project
 * settings, and otherwise maps one from the row. It saves that snapshot and replaces the row's
 * index entry with one carrying its thumbnail, JSON and 3MF paths. The index is saved sorted
 * newest first, migrated rows are deleted, and the non-temp projects are returned for the company.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Project;
using Aura.Monolith.API.Contract.Responses.Project;
using Aura.Monolith.Domain.Mappers;
using Aura.Monolith.Domain.Repositories;
using Aura.Monolith.Domain.Services.ProjectStorage;
using MediatR;
using System;
using System.Linq;

namespace Aura.Monolith.Domain.Handlers.Project;

public class MigrateProjectIndexHandler(
    IProjectRepository projectRepository,
    IProjectFileStore projectFileStore,
    ProjectMapper projectMapper)
    : IRequestHandler<MigrateProjectIndexRequest, BaseResponse<ResponseProjects>>
{
    public async Task<BaseResponse<ResponseProjects>> Handle(MigrateProjectIndexRequest request,
        CancellationToken cancellationToken)
    {
        try
        {
            var legacyProjectsResult = await projectRepository.ReadByUserIdAsync(request.UserId, cancellationToken, true);
            if (!legacyProjectsResult.IsOk() || legacyProjectsResult.Payload is null)
            {
                return new BaseResponse<ResponseProjects>(false, null, "Failed to read projects.");
            }

            var existingIndex = await projectFileStore.ReadIndexAsync(request.UserId, cancellationToken);
            // A duplicate ProjectId in the stored index makes ToDictionary throw, which the catch
            // turns into a failed response.
            var indexedProjectsById = existingIndex.Projects.ToDictionary(project => project.ProjectId);
            var migratedProjectIds = new List<Guid>();

            foreach (var legacyProject in legacyProjectsResult.Payload)
            {
                // Rows without ProjectData are neither indexed nor listed for deletion, so they
                // stay in the repository.
                if (legacyProject.ProjectData is null)
                {
                    continue;
                }

                var thumbnailPath = await projectFileStore.GetThumbnailPathAsync(request.UserId,
                    legacyProject.Id,
                    cancellationToken);
                var projectJsonPath = await projectFileStore.GetProjectJsonPathAsync(request.UserId,
                    legacyProject.Id,
                    cancellationToken);
                var project3MfPath = await projectFileStore.GetProject3MfPathAsync(request.UserId,
                    legacyProject.Id,
                    cancellationToken);
                var existingSnapshot = await projectFileStore.ReadSnapshotAsync(request.UserId, legacyProject.Id,
                    cancellationToken);
                // A snapshot with settings wins over the row, so rerunning after a partial failure
                // keeps data already saved to the store.
                var snapshot = HasProjectSettings(existingSnapshot)
                               ? existingSnapshot!
                               : projectMapper.Map(legacyProject);
                await projectFileStore.SaveSnapshotAsync(request.UserId, legacyProject.Id, snapshot,
                    cancellationToken);
                // Assigning by key replaces any existing entry for the same id and adds new ones.
                // IsTemp is stored as an integer, and only 1 counts as temporary.
                indexedProjectsById[legacyProject.Id] = ProjectIndexItem.FromProject(snapshot,
                    legacyProject.IsTemp == 1,
                    thumbnailPath,
                    projectJsonPath,
                    project3MfPath);
                migratedProjectIds.Add(legacyProject.Id);
            }

            // Sorts by last update, using the creation time when there is none. A project created
            // on day 5 and never updated sorts after one updated on day 7.
            var migratedIndex = new ProjectIndex
            {
                Projects = indexedProjectsById.Values
                    .OrderByDescending(project => project.LastUpdateDateTime ?? project.CreationDateTime)
                    .ToList()
            };

            // The index is saved before rows are deleted. If deletion fails, the store already
            // lists the projects, and a rerun processes the same rows again.
            await projectFileStore.SaveIndexAsync(request.UserId, migratedIndex, cancellationToken);

            var deleteResult = await projectRepository.DeleteMigratedProjectRowsAsync(migratedProjectIds,
                cancellationToken);
            if (!deleteResult.IsOk())
            {
                return new BaseResponse<ResponseProjects>(false, null, "Failed to clean migrated projects.");
            }

            // Temporary projects stay in the saved index but are left out of the returned list.
            var userProjects = migratedIndex.Projects
                .Where(project => !project.IsTemp)
                .Select(project => project.ToResponseProject())
                .ToList();

            return new BaseResponse<ResponseProjects>(true,
                new ResponseProjects(request.CompanyId, userProjects));
        }
        catch (Exception e)
        {
            return new BaseResponse<ResponseProjects>(false, null, e.Message);
        }
    }

    /// <summary>
    /// Returns true when any one of the eleven settings collections has an element. A null
    /// snapshot, null settings or all-null/empty collections give false.
    /// </summary>
    private static bool HasProjectSettings(OpenProjectResponse? snapshot)
    {
        var projectSettings = snapshot?.ProjectSettings;
        if (projectSettings is null)
        {
            return false;
        }

        return projectSettings.Plastics?.Any() == true
               || projectSettings.Composites?.Any() == true
               || projectSettings.ExtruderPs?.Any() == true
               || projectSettings.ExtruderCs?.Any() == true
               || projectSettings.Slots?.Any() == true
               || projectSettings.Printers?.Any() == true
               || projectSettings.Profiles?.Any() == true
               || projectSettings.ProfileMaterials?.Any() == true
               || projectSettings.ProfileGroups?.Any() == true
               || projectSettings.SettingSets?.Any() == true
               || projectSettings.SlotExtruderMaterials?.Any() == true;
    }
}
