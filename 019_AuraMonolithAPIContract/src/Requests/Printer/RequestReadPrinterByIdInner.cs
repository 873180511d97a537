/*
 * MediatR request wrapping a RequestReadPrinterById body with a NeedFields flag set by the caller;
 * its handler answers with BaseResponse<ResponsePrinter>.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Printer
{
    public class RequestReadPrinterByIdInner: IRequest<BaseResponse<ResponsePrinter>>
    {
        public RequestReadPrinterById Outer { get; }
        public bool NeedFields { get; }

        public RequestReadPrinterByIdInner(RequestReadPrinterById outer, bool needFields)
        {
            Outer = outer;
            NeedFields = needFields;
        }
    }
}
