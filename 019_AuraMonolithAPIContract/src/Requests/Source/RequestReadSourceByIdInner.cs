/*
 * MediatR request that wraps the RequestReadSourceById payload with a NeedFields flag supplied by
 * the caller, answered with a single ResponseSource.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Source;

public class RequestReadSourceByIdInner : IRequest<BaseResponse<ResponseSource>>
{
    public RequestReadSourceById Outer { get; }
    
    public bool NeedFields { get; }

    public RequestReadSourceByIdInner(RequestReadSourceById outer, bool needFields)
    {
        Outer = outer;
        NeedFields = needFields;
    }
}
