/*
 * Client payload listing source ids, filled through the JSON constructor; the sequence is stored
 * as given.
 */
using System.Text.Json.Serialization;

namespace Aura.Monolith.API.Contract.Requests.Source;

public class RequestReadSourceByIds
{
    public IEnumerable<Guid> Ids { get; }

    [JsonConstructor]
    public RequestReadSourceByIds(IEnumerable<Guid> ids)
    {
        Ids = ids;
    }
}
