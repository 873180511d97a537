/*
 * MediatR request for a company's total source size; there is no constructor, so CompanyId must be
 * assigned after creation.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Source;

public class RequestGetTotalSize 
    : IRequest<BaseResponse<ResponseSourceGetTotalSize>>
{
    public Guid CompanyId { get; set; }
}
