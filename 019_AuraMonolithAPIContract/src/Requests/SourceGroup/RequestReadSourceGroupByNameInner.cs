/*
 * MediatR request that wraps the name lookup payload with the CompanyId to search in and a
 * NeedFields flag, answered with one ResponseSourceGroup; unlike the by-id variants, it also
 * carries a company.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.SourceGroup;

public class RequestReadSourceGroupByNameInner
    : IRequest<BaseResponse<ResponseSourceGroup>>
{
    public RequestReadSourceGroupByName Outer { get; }
    
    public Guid CompanyId { get; }
    
    public bool NeedFields { get; }

    public RequestReadSourceGroupByNameInner(
        RequestReadSourceGroupByName outer,
        Guid companyId, 
        bool needFields)
    {
        Outer = outer;
        CompanyId = companyId;
        NeedFields = needFields;
    }
}
