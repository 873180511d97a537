/*
 * MediatR request that wraps the RequestCreateSourceGroup payload with the company and user ids,
 * answered with a ResponseSourceGroup.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.SourceGroup;

public class RequestCreateSourceGroupInner 
    : IRequest<BaseResponse<ResponseSourceGroup>>
{
    public RequestCreateSourceGroup Outer { get; }
    
    public Guid CompanyId { get; }
    
    public Guid UserId { get; }

    /// <summary>
    /// Arguments run payload, company id, then user id, while RequestCreateSourceInner takes the
    /// user id before the company id; swapping two Guids still compiles without any warning.
    /// </summary>
    public RequestCreateSourceGroupInner(
        RequestCreateSourceGroup outer, 
        Guid companyId,
        Guid userId)
    {
        Outer = outer;
        CompanyId = companyId;
        UserId = userId;
    }
}
