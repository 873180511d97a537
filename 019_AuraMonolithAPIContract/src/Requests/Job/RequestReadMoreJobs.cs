/*
 * Shared paging and sorting options for job listings, filled by System.Text.Json through the
 * parameterless constructor and the setters. A missing Page or PageSize stays 0; a missing SortBy
 * or SortMode stays null.
 */
using System.Text.Json.Serialization;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Job
{
    public class RequestReadMoreJobs
    {
        public int Page { get; set; }
        public int PageSize { get; set; }
        public JobSortBy? SortBy { get; set; }
        public Aura.API.Contract.SortMode? SortMode { get; set; }

        [JsonConstructor]
        public RequestReadMoreJobs()
        {
        }
    }
}
