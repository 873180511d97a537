/*
 * MediatR request that wraps the RequestReadSourceByIds payload with a NeedFields flag, answered
 * with ResponseSources for the listed ids.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Source;

public class RequestReadSourcesByIdsInner : IRequest<BaseResponse<ResponseSources>>
{
    public RequestReadSourceByIds Outer { get; }
    
    public bool NeedFields { get; }

    public RequestReadSourcesByIdsInner(RequestReadSourceByIds outer, bool needFields)
    {
        Outer = outer;
        NeedFields = needFields;
    }
}
