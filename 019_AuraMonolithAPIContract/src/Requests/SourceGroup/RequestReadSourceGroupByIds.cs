/*
 * Client payload listing source group ids, filled through the JSON constructor and stored as the
 * given sequence.
 */
using System.Text.Json.Serialization;

namespace Aura.Monolith.API.Contract.Requests.SourceGroup;

public class RequestReadSourceGroupByIds
{
    public IEnumerable<Guid> Ids { get; }

    [JsonConstructor]
    public RequestReadSourceGroupByIds(IEnumerable<Guid> ids)
    {
        Ids = ids;
    }
}
