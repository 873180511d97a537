/*
 * MediatR request carrying a sequence of user ids, answered with BaseResponse<ResponseJobCounts>;
 * the sequence is stored as given, so a lazy enumerable runs only when the handler reads it.
 */
using System.Text.Json.Serialization;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Job
{
    public class RequestReadJobCountForUserIds: IRequest<BaseResponse<ResponseJobCounts>>
    {
        public IEnumerable<Guid> UserIds { get; }
        
        [JsonConstructor]
        public RequestReadJobCountForUserIds(IEnumerable<Guid> userIds)
        {
            UserIds = userIds;
        }
    }
}
