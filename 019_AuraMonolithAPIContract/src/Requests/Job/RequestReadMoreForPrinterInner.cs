/*
 * MediatR request wrapping RequestReadMoreForPrinter, whose own Outer holds the paging options,
 * with a caller-set NeedFields flag; answered with BaseResponse<ResponseJobs>.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Job
{
    public class RequestReadMoreForPrinterInner: IRequest<BaseResponse<ResponseJobs>>
    {
        public RequestReadMoreForPrinter Outer { get; }
        public bool NeedFields { get; }

        public RequestReadMoreForPrinterInner(RequestReadMoreForPrinter outer, bool needFields)
        {
            Outer = outer;
            NeedFields = needFields;
        }
    }
}
