/*
 * Paging body scoped to a user: UserId plus the shared RequestReadMoreJobs paging and sort options
 * in Outer. RequestReadMoreJobsForUserInner wraps it for dispatch.
 */
using System.Text.Json.Serialization;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Job
{
    public class RequestReadMoreJobsForUser
    {
        public Guid UserId { get; }
        public RequestReadMoreJobs Outer { get; }

        [JsonConstructor]
        public RequestReadMoreJobsForUser(Guid userId, RequestReadMoreJobs outer)
        {
            UserId = userId;
            Outer = outer;
        }
    }
}
