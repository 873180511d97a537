/*
 * Contract for sending a request to save slicing results for a project path and print mode.
 */
namespace Aura.GUI.Web.Domain.Services;

public interface IAuraBusService
{
    Task SendSaveSlicingResultAsync(
        string projectPath,
        string printMode,
        DateTime dateTime,
        CancellationToken cancellationToken);
}
