/*
 * MediatR request wrapping a RequestReadPrintersByIds body with a NeedFields flag set by the
 * caller; its handler answers with BaseResponse<ResponsePrinters>.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Printer
{
    public class RequestReadPrintersByIdsInner: IRequest<BaseResponse<ResponsePrinters>>
    {
        public RequestReadPrintersByIds Outer { get; }
        public bool NeedFields { get; }

        public RequestReadPrintersByIdsInner(RequestReadPrintersByIds outer, bool needFields)
        {
            Outer = outer;
            NeedFields = needFields;
        }
    }
}
