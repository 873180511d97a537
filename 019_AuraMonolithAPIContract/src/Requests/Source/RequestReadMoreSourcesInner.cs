/*
 * MediatR request that pairs the client's paging options with the CompanyId to list from and a
 * NeedFields flag, answered with ResponseSources.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Source;

public class RequestReadMoreSourcesInner 
    : IRequest<BaseResponse<ResponseSources>>
{
    /// <summary>
    /// The same payload type is also wrapped by RequestReadMoreSourcesByGroupId.
    /// </summary>
    public RequestReadMoreSources Outer { get; }
    
    public Guid CompanyId { get; }
    
    public bool NeedFields { get; }

    public RequestReadMoreSourcesInner(
        RequestReadMoreSources outer, 
        Guid companyId,
        bool needFields)
    {
        Outer = outer;
        CompanyId = companyId;
        NeedFields = needFields;
    }
}
