/*
 * MediatR request that wraps the RequestReadSourceGroupById payload with a NeedFields flag from
 * the caller, answered with a single ResponseSourceGroup.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.SourceGroup;

public class RequestReadSourceGroupByIdInner : IRequest<BaseResponse<ResponseSourceGroup>>
{
    public RequestReadSourceGroupById Outer { get; }
    
    public bool NeedFields { get; }

    public RequestReadSourceGroupByIdInner(RequestReadSourceGroupById outer, bool needFields)
    {
        Outer = outer;
        NeedFields = needFields;
    }
}
