/*
 * Response wrapping one stored path, with a protected empty constructor that only derived types
 * can call.
 */
namespace Aura.Monolith.API.Contract.Responses.Project;

public class UploadPartModelResponse
{
    public string Path { get; init; }

    protected UploadPartModelResponse()
    {
    }

    public UploadPartModelResponse(string path)
    {
        Path = path;
    }
}
