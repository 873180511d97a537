/*
 * Holds the outcome of an open-models request: a success flag, the project id, a progress
 * percentage, serialized geometry elements (null on failure) and an error message that defaults to
 * empty.
 */
using System.Text.Json;

namespace Eyeshot.Utils.Contracts.Responses;

public class OpenModelsResponse
{
    public OpenModelsResponse(bool success, Guid projectId, int percentProgress, JsonElement[] data, string error = "")
    {
        Success = success;
        ProjectId = projectId;
        PercentProgress = percentProgress;
        Data = data;
        Error = error;
    }
    public bool Success { get; set; }
    public Guid ProjectId { get; init; }
    public int PercentProgress { get; init; }
    public JsonElement[] Data { get; init; }
    public string Error { get; init; }
}
