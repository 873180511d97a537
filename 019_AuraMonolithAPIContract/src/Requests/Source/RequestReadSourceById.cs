/*
 * Client payload naming one source by Id, filled through the JSON constructor.
 */
using System.Text.Json.Serialization;

namespace Aura.Monolith.API.Contract.Requests.Source;

public class RequestReadSourceById
{
    public Guid Id { get; }

    [JsonConstructor]
    public RequestReadSourceById(Guid id)
    {
        Id = id;
    }
}
