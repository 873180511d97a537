/*
 * MediatR request carrying a sequence of ids, answered with
 * BaseResponse<ResponseJobArchieveCounts>; the settable Ids is stored as given, without a copy.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.JobArchieve
{
    public class RequestReadJobArchievesCount: IRequest<BaseResponse<ResponseJobArchieveCounts>>
    {
        public IEnumerable<Guid> Ids { get; set; }

        public RequestReadJobArchievesCount(IEnumerable<Guid> ids)
        {
            Ids = ids;
        }
    }
}
