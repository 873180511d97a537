/*
 * MediatR request for every source of one company, answered with ResponseSources; unlike the paged
 * variants it carries no paging options, only CompanyId and NeedFields.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Source;

public class RequestReadSourceAllInner 
    : IRequest<BaseResponse<ResponseSources>>
{
    public Guid CompanyId { get; }
    
    public bool NeedFields { get; }

    public RequestReadSourceAllInner(
        Guid companyId,
        bool needFields)
    {
        CompanyId = companyId;
        NeedFields = needFields;
    }
}
