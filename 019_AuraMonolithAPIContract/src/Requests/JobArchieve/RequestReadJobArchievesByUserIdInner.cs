/*
 * MediatR request wrapping RequestReadJobArchievesByUserId plus a NeedFields flag, answered with
 * BaseResponse<ResponseJobArchieves>; the page settings sit two levels down, at Outer.Outer.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;
using System.Text.Json.Serialization;

namespace Aura.Monolith.API.Contract.Requests.JobArchieve
{
    public class RequestReadJobArchievesByUserIdInner: IRequest<BaseResponse<ResponseJobArchieves>>
    {
        public RequestReadJobArchievesByUserId Outer { get; }
        public bool NeedFields { get; }

        public RequestReadJobArchievesByUserIdInner(RequestReadJobArchievesByUserId outer, bool needFields)
        {
            Outer = outer;
            NeedFields = needFields;
        }
    }
}
