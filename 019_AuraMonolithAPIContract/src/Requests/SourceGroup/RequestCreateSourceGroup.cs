/*
 * Client payload for a new source group: Name comes through the JSON constructor, and the optional
 * Description is set afterwards.
 */
using System.Text.Json.Serialization;

namespace Aura.Monolith.API.Contract.Requests.SourceGroup;

public class RequestCreateSourceGroup
{
    public string Name { get; }
	
    public string? Description { get; set; }

    [JsonConstructor]
    public RequestCreateSourceGroup(string name)
    {
        Name = name;
    }
}
