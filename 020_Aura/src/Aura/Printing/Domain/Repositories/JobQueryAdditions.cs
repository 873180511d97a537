using Aura.API.Contract;
using Aura.Monolith.API.Contract.Requests.Job;

namespace Aura.Printing.Domain.Repositories;

/// <summary>
/// Paging and sort options for job queries. As a struct it defaults to page 0, size 0 and null
/// sorting when not set.
/// </summary>
public struct JobQueryAdditions
{
    /// <summary>
    /// The page number to return
    /// </summary>
    public int Page { get; set; }

    /// <summary>
    /// The size of the page to return
    /// </summary>
    public int PageSize { get; set; }

    /// <summary>
    /// The field to sort results by.
    /// If null, sorting is default.
    /// </summary>
    public JobSortBy? SortBy { get; set; }

    /// <summary>
    /// Sort mode: asc or desc.
    /// If null, sorting is default.
    /// </summary>
    public SortMode? SortMode { get; set; }
}
