/*
 * MediatR request for every source group of one company, answered with ResponseSourceGroups;
 * CompanyId and NeedFields are both fixed by the constructor.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.SourceGroup;

public class RequestReadSourceGroupAllInner 
    : IRequest<BaseResponse<ResponseSourceGroups>>
{
    public Guid CompanyId { get; }
    
    public bool NeedFields { get; }

    public RequestReadSourceGroupAllInner(
        Guid companyId,
        bool needFields)
    {
        CompanyId = companyId;
        NeedFields = needFields;
    }
}
