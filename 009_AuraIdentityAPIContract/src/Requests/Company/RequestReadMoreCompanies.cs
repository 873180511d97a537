/*
 * Paging and sorting options for reading a list of companies; every member is nullable, so unset
 * options stay null.
 */
using Aura.API.Contract;
using JetBrains.Annotations;

namespace Aura.Identity.API.Contract.Requests.Company;

[PublicAPI]
public class RequestReadMoreCompanies
{
    public int? From { get; set; }
    public int? Count { get; set; }
    public CompanySortBy? SortBy { get; set; }
    public SortMode? SortMode { get; set; }
}
