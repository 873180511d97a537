/*
 * MediatR request holding a company id and a NeedFields flag, with no paging values; its handler
 * answers with BaseResponse<ResponsePrinters>.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Printer
{
    public class RequestReadPrinterAllInner: IRequest<BaseResponse<ResponsePrinters>>
    {
        public Guid CompanyId { get; }
        public bool NeedFields { get; }

        public RequestReadPrinterAllInner(Guid companyId, bool needFields)
        {
            CompanyId = companyId;
            NeedFields = needFields;
        }
    }
}
