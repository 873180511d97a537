/*
 * MediatR request naming one source by SourceId, answered with a ResponseSourceFile for its GCode
 * download.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Source;

public class RequestDownloadSourceGCode : IRequest<BaseResponse<ResponseSourceFile>>
{
    public Guid SourceId { get; }

    public RequestDownloadSourceGCode(Guid sourceId)
    {
        SourceId = sourceId;
    }
}
