/*
 * MediatR request with no members, answered with BaseResponse<ResponsePrinterModels>; it carries
 * no filter or paging.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.PrinterModel
{
    public class RequestReadPrinterModelAll: IRequest<BaseResponse<ResponsePrinterModels>>
    {
    }
}
