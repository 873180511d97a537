/*
 * MediatR request wrapping a RequestReadByIdSource body with a NeedFields flag chosen by the
 * caller; its handler answers with BaseResponse<ResponseJobs>.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Job
{
    public class RequestReadByIdSourceInner: IRequest<BaseResponse<ResponseJobs>>
    {
        public RequestReadByIdSource Outer { get; }
        public bool NeedFields { get; }

        public RequestReadByIdSourceInner(RequestReadByIdSource outer, bool needFields)
        {
            Outer = outer;
            NeedFields = needFields;
        }
    }
}
