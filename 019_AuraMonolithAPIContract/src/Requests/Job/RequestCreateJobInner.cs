/*
 * MediatR request that pairs a RequestCreateJob body with a user id and a company id passed
 * separately; its handler answers with BaseResponse<ResponseJob>.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Job
{
    public class RequestCreateJobInner: IRequest<BaseResponse<ResponseJob>>
    {
        public Guid UserId { get; }
        public Guid CompanyId { get; }
        public RequestCreateJob Outer { get; }

        public RequestCreateJobInner(Guid userId, Guid companyId, RequestCreateJob outer)
        {
            UserId = userId;
            CompanyId = companyId;
            Outer = outer;
        }
    }
}
