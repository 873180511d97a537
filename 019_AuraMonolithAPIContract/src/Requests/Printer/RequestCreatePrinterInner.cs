/*
 * MediatR request combining a RequestCreatePrinter body with a user id and a company id passed
 * separately; its handler answers with BaseResponse<ResponsePrinter>. The body comes first here,
 * unlike in RequestCreateJobInner.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Printer
{
    public class RequestCreatePrinterInner : IRequest<BaseResponse<ResponsePrinter>>
    {
        public RequestCreatePrinter Outer { get; }
        public Guid UserId { get; }
        public Guid CompanyId { get; }

        public RequestCreatePrinterInner(RequestCreatePrinter outer, Guid userId, Guid companyId)
        {
            Outer = outer;
            UserId = userId;
            CompanyId = companyId;
        }
    }
}
