/*
 * Holds the list of project index entries, empty by default.
 */
using System.Collections.Generic;

namespace Aura.Monolith.Domain.Services.ProjectStorage;

public class ProjectIndex
{
    public List<ProjectIndexItem> Projects
    {
        get;
        init;
    } = new();
}
