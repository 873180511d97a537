/*
 * Empty MediatR request whose handler answers with a string wrapped in BaseResponse.
 */
using MediatR;
using Aura.API.Contract.Internal.BaseResponse;

namespace Aura.Monolith.API.Contract.Requests.Project
{
    public class GetDbVersionRequest : IRequest<BaseResponse<string>>
    {
    }
}
