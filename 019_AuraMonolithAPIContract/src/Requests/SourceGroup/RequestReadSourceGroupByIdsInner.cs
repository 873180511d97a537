/*
 * MediatR request that wraps the RequestReadSourceGroupByIds payload with a NeedFields flag,
 * answered with ResponseSourceGroups for the listed ids.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.SourceGroup;

public class RequestReadSourceGroupByIdsInner : IRequest<BaseResponse<ResponseSourceGroups>>
{
    public RequestReadSourceGroupByIds Outer { get; }
    
    public bool NeedFields { get; }

    public RequestReadSourceGroupByIdsInner(
        RequestReadSourceGroupByIds outer, 
        bool needFields)
    {
        Outer = outer;
        NeedFields = needFields;
    }
}
