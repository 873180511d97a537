/*
 * MediatR request carrying a new code file for the source with the given Id, answered with a
 * ResponseSource; both values are fixed at construction.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;
using Microsoft.AspNetCore.Http;

namespace Aura.Monolith.API.Contract.Requests.Source;

public class RequestUpdateSourceContentCode : IRequest<BaseResponse<ResponseSource>>
{
    public Guid Id { get; }
    
    public IFormFile ContentCode { get; }

    public RequestUpdateSourceContentCode(Guid id, IFormFile contentCode)
    {
        Id = id;
        ContentCode = contentCode;
    }
}
