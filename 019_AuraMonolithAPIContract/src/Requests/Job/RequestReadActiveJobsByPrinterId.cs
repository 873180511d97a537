/*
 * MediatR request holding a printer id; its handler answers with BaseResponse<ResponseJobActive>,
 * and PrinterId stays settable after construction.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Job
{
    public class RequestReadActiveJobsByPrinterId : IRequest<BaseResponse<ResponseJobActive>>
    {
        public Guid PrinterId { get; set; }

        public RequestReadActiveJobsByPrinterId(Guid printerId)
        {
            PrinterId = printerId;
        }
    }
}
