/*
 * Response wrapping one model string, with a protected empty constructor that only derived types
 * can call.
 */
namespace Aura.Monolith.API.Contract.Responses.Project;

public class ReadPartModelResponse
{
    public string Model { get; init; }

    protected ReadPartModelResponse()
    {
    }

    public ReadPartModelResponse(string model)
    {
        Model = model;
    }
}
