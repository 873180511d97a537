/*
 * MediatR request naming one archive by ArchiveId; its handler answers with
 * BaseResponse<ResponseMaterialConsumptionArchives>, and the id stays settable after construction.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.MaterialConsumptionArchive
{
    public class RequestReadMaterialConsumptionsByArchiveId: IRequest<BaseResponse<ResponseMaterialConsumptionArchives>>
    {
        public Guid ArchiveId { get; set; }

        public RequestReadMaterialConsumptionsByArchiveId(Guid archiveId)
        {
            ArchiveId = archiveId;
        }
    }
}
