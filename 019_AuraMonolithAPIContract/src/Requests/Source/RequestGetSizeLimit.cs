/*
 * MediatR request for a company's source size limit, answered with ResponseSourceGetSizeLimit;
 * CompanyId comes from the constructor but can still be changed afterwards.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Source;

public class RequestGetSizeLimit 
    : IRequest<BaseResponse<ResponseSourceGetSizeLimit>>
{
    public Guid CompanyId { get; set; }
    
    public RequestGetSizeLimit(Guid companyId)
    {
        CompanyId = companyId;
    }
}
