/*
 * MediatR request naming one printer by a settable PrinterId; its handler answers with
 * BaseResponse<ResponsePrinterStat>.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.PrinterStat
{
    public class RequestReadPrinterStatByPrinterId: IRequest<BaseResponse<ResponsePrinterStat>>
    {
        public Guid PrinterId { get; set; }

        public RequestReadPrinterStatByPrinterId(Guid printerId)
        {
            PrinterId = printerId;
        }
    }
}
