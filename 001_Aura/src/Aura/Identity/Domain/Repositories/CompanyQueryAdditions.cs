/*
 * Optional paging (start and count) and sorting settings for company queries, each nullable.
 */
using Aura.API.Contract;
using Aura.Identity.API.Contract.Requests.Company;

namespace Aura.Identity.Domain.Repositories;

public class CompanyQueryAdditions
{
    public int? From { get; set; }
    public int? Count { get; set; }
    public CompanySortBy? SortBy { get; set; }
    public SortMode? SortMode { get; set; }
}
