/*
 * Paging and sort options shared by the archive listing requests; they are plain settable
 * properties, so an unset Page or PageSize reads 0 and an unset SortBy or SortMode reads null.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;
using System.Text.Json.Serialization;

namespace Aura.Monolith.API.Contract.Requests.JobArchieve
{
    public class RequestReadMoreJobArchieves
    {
        public int PageSize { get; set; }
        public int Page { get; set; }
        public ArchieveJobSortBy? SortBy { get; set; }
        public Aura.API.Contract.SortMode? SortMode { get; set; }
    }
}
