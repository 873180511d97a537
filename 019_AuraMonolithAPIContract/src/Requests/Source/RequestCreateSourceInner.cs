/*
 * MediatR request that wraps the RequestCreateSource payload together with the user and company
 * ids and the uploaded code file, answered with a ResponseSource.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;
using Microsoft.AspNetCore.Http;

namespace Aura.Monolith.API.Contract.Requests.Source;

public class RequestCreateSourceInner : IRequest<BaseResponse<ResponseSource>>
{
    public RequestCreateSource Outer { get; }
    
    public Guid UserId { get; }
    
    public Guid CompanyId { get; }
	
    /// <summary>
    /// The code file is required and set only by the constructor, while ContentProject is optional
    /// and must be assigned afterwards.
    /// </summary>
    public IFormFile ContentCode { get; }
	
    public IFormFile? ContentProject { get; set; }

    public RequestCreateSourceInner(
        RequestCreateSource outer,
        Guid userId,
        Guid companyId,
        IFormFile contentCode)
    {
        Outer = outer;
        UserId = userId;
        CompanyId = companyId;
        ContentCode = contentCode;
    }
}
