/*
 * MediatR request wrapping a RequestReadJobById body together with a NeedFields flag set by the
 * caller; its handler answers with BaseResponse<ResponseJob>.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Job
{
    public class RequestReadJobByIdInner : IRequest<BaseResponse<ResponseJob>>
    {
        public RequestReadJobById Outer { get; }
        public bool NeedFields { get; }

        public RequestReadJobByIdInner(RequestReadJobById outer, bool needFields)
        {
            Outer = outer;
            NeedFields = needFields;
        }
    }
}
