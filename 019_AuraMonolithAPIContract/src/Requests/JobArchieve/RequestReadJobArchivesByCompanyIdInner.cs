/*
 * MediatR request wrapping RequestReadJobArchivesByCompanyId plus a NeedFields flag, answered with
 * BaseResponse<ResponseJobArchieves>; the page settings sit two levels down, at Outer.Outer.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;
using System.Text.Json.Serialization;

namespace Aura.Monolith.API.Contract.Requests.JobArchieve
{
    public class RequestReadJobArchivesByCompanyIdInner: IRequest<BaseResponse<ResponseJobArchieves>>
    {
        public RequestReadJobArchivesByCompanyId Outer { get; }
        public bool NeedFields { get; }

        public RequestReadJobArchivesByCompanyIdInner(RequestReadJobArchivesByCompanyId outer, bool needFields)
        {
            Outer = outer;
            NeedFields = needFields;
        }
    }
}
