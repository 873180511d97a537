/*
 * Client payload naming a source group by Name, filled through the JSON constructor.
 */
using System.Text.Json.Serialization;

namespace Aura.Monolith.API.Contract.Requests.SourceGroup;

public class RequestReadSourceGroupByName
{
    public string Name { get; }

    [JsonConstructor]
    public RequestReadSourceGroupByName(string name)
    {
        Name = name;
    }
}
