/*
 * Handles the SaveSlicingResult bus message by writing a console trace and then storing the
 * message's slicing time as the project's last slicing date through the project service. The
 * message's ProjectPath is what identifies the project to update.
 */
using System;
using System.Threading.Tasks;
using Aura.API.Contract.Internal.Slicing;
using Aura.Monolith.Domain.Services;
using Aura.Util.Services;
using MassTransit;

namespace Aura.Monolith.Domain.BusConsumers.Project;

public class SaveSlicingResultConsumer : IConsumer<SaveSlicingResult>
{
    private readonly CancellationService _cancellationService;
    private readonly IProjectService _projectService;

    public SaveSlicingResultConsumer(CancellationService cancellationService, IProjectService projectService)
    {
        _cancellationService = cancellationService;
        _projectService = projectService;
    }

    public async Task Consume(ConsumeContext<SaveSlicingResult> context)
    {
        var project = context.Message.ProjectPath;
        // The trace is written before the update, so it appears even when the update call then
        // throws.
        Console.WriteLine($"SaveSlicingResultConsumer: updating slicing date time for project {project}: {context.Message.SlicingDateTime}");
        await _projectService.UpdateLastSlicingDateTimeAsync(project, context.Message.SlicingDateTime);
    }
}
