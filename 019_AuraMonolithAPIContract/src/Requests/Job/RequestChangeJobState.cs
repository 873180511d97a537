/*
 * MediatR request carrying a job id and a target JobState; its handler answers with
 * BaseResponse<ResponseJob>.
 */
using System.Text.Json.Serialization;
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Job
{
    public class RequestChangeJobState : IRequest<BaseResponse<ResponseJob>>
    {
        public Guid JobId { get; set; }
        /// <summary>
        /// JobState is get-only, so it is set only through the constructor, which System.Text.Json
        /// calls when deserializing.
        /// </summary>
        public JobState JobState { get; }

        [JsonConstructor]
        public RequestChangeJobState(Guid jobId, JobState jobState)
        {
            JobId = jobId;
            JobState = jobState;
        }
    }
}
