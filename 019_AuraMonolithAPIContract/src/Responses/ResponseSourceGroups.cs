/*
 * Wraps a sequence of source groups and keeps the given reference without copying it.
 */
using System.Collections.Generic;

namespace Aura.Monolith.API.Contract.Responses;

public class ResponseSourceGroups
{
    public IEnumerable<ResponseSourceGroup> Groups { get; }
    
    public ResponseSourceGroups(IEnumerable<ResponseSourceGroup> groups)
    {
        Groups = groups;
    }
}
