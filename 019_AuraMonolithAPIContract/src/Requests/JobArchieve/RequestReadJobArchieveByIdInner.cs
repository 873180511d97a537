/*
 * MediatR request wrapping a RequestReadJobArchieveById body with a NeedFields flag set by the
 * caller; its handler answers with BaseResponse<ResponseJobArchieve>.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.JobArchieve
{
    public class RequestReadJobArchieveByIdInner: IRequest<BaseResponse<ResponseJobArchieve>>
    {
        public RequestReadJobArchieveById Outer { get; }
        public bool NeedFields { get; }

        public RequestReadJobArchieveByIdInner(RequestReadJobArchieveById outer, bool needFields)
        {
            Outer = outer;
            NeedFields = needFields;
        }
    }
}
