/*
 * Updates a project's last-slicing time for a print mode by taking the project id from a path and
 * passing it to the repository.
 */
using Aura.GUI.Web.Domain.Repositories;

namespace Aura.GUI.Web.Domain.Services;

public class AuraBusService : IAuraBusService
{
    private readonly IProjectRepository _projectRepository;

    public AuraBusService(IProjectRepository projectRepository)
    {
        _projectRepository = projectRepository;
    }

    public async Task SendSaveSlicingResultAsync(string projectPath, string printMode, DateTime dateTime, CancellationToken cancellationToken)
    {
        // Index 2 is the third "/" segment, so "/projects/{id}" splits into "", "projects" and the
        // id. A shorter path or a non-Guid segment throws.
        Guid projectId = Guid.Parse(projectPath.Split("/")[2]);
        NLog.LogManager.GetCurrentClassLogger().WithProperty("projectId", projectId).Info($"Updating project last slicing dateTime: {dateTime}");
        await _projectRepository.UpdateLastSlicingDateTimeAsync(projectId, printMode, dateTime, cancellationToken);
    }
}
