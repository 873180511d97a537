/*
 * Client paging, sorting and search options for listing sources, not itself a MediatR request;
 * SortBy, SortMode and Search stay null when the client omits them.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Source;

public class RequestReadMoreSources
{
    public int Page { get; set; }
	
    public int PageSize { get; set; }
	
    public SourceSortBy? SortBy { get; set; }
	
    public SortMode? SortMode { get; set; }
	
    public string? Search { get; set; }
}
