/*
 * MediatR request pairing a source id with RequestReadMoreJobArchieves paging options; unlike its
 * printer, user and company siblings it implements IRequest itself and carries no NeedFields flag.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;
using System.Text.Json.Serialization;

namespace Aura.Monolith.API.Contract.Requests.JobArchieve
{
    public class RequestReadJobArchievesBySourceId: IRequest<BaseResponse<ResponseJobArchieves>>
    {
        public Guid SourceId { get; }
        public RequestReadMoreJobArchieves Outer { get; }

        public RequestReadJobArchievesBySourceId(Guid sourceId, RequestReadMoreJobArchieves outer)
        {
            SourceId = sourceId;
            Outer = outer;
        }
    }
}
