/*
 * MediatR request wrapping RequestReadMoreJobsForUser, whose own Outer holds the paging options,
 * with a caller-set NeedFields flag; answered with BaseResponse<ResponseJobs>.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Job
{
    public class RequestReadMoreJobsForUserInner: IRequest<BaseResponse<ResponseJobs>>
    {
        public RequestReadMoreJobsForUser Outer { get; }
        public bool NeedFields { get; }

        public RequestReadMoreJobsForUserInner(RequestReadMoreJobsForUser outer, bool needFields)
        {
            Outer = outer;
            NeedFields = needFields;
        }
    }
}
