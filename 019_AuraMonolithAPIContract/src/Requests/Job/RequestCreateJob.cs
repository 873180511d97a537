/*
 * Body of a job-creation call holding a job source id and a printer id; it does not implement
 * IRequest and is wrapped by RequestCreateJobInner.
 */
using System.Text.Json.Serialization;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Job
{
    public class RequestCreateJob
    {
        public Guid JobSourceId { get;  }
        public Guid PrinterId { get;  }

        [JsonConstructor]
        public RequestCreateJob(Guid jobSourceId, Guid printerId)
        {
            JobSourceId = jobSourceId;
            PrinterId = printerId;
        }
    }
}
