/*
 * Client payload naming one source group by Id, filled through the JSON constructor.
 */
using System.Text.Json.Serialization;

namespace Aura.Monolith.API.Contract.Requests.SourceGroup;

public class RequestReadSourceGroupById
{
    public Guid Id { get; }

    [JsonConstructor]
    public RequestReadSourceGroupById(Guid id)
    {
        Id = id;
    }
}
