/*
 * MediatR request for a page of users in a company, with Page, PageSize and a required,
 * non-nullable SortMode fixed at construction; its handler answers with
 * BaseResponse<ResponseUsers> from the Identity contract.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Identity.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Job
{
    public class RequestReadUsersByJobCountPaged: IRequest<BaseResponse<ResponseUsers>>
    {
        public Guid CompanyId { get; }
        public int Page{ get; }
        public int PageSize { get; }
        public SortMode SortMode { get; }

        public RequestReadUsersByJobCountPaged(Guid companyId, int page, int pageSize, SortMode sortMode)
        {
            CompanyId = companyId;
            Page = page;
            PageSize = pageSize;
            SortMode = sortMode;
        }
    }
}
