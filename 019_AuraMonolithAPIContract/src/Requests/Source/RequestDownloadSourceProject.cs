/*
 * MediatR request naming one source by SourceId, answered with a ResponseSourceFile for its
 * project download; it has the same shape as the GCode request.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Source;

public class RequestDownloadSourceProject : IRequest<BaseResponse<ResponseSourceFile>>
{
    public Guid SourceId { get; }
    
    public RequestDownloadSourceProject(Guid sourceId)
    {
        SourceId = sourceId;
    }
}
