/*
 * MediatR envelope that adds CompanyId and a NeedFields flag to the optional From and Count paging
 * payload, answered with BaseResponse<ResponseUsers>. All three properties are get-only, so they
 * are fixed at construction.
 */
using MediatR;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Identity.API.Contract.Responses;

namespace Aura.Identity.API.Contract.Requests.User
{
	public class RequestReadMoreUsersInner : IRequest<BaseResponse<ResponseUsers>>
	{
		public RequestReadMoreUsers Outer { get; }
		public Guid CompanyId { get; }
		public bool NeedFields { get; }
		public RequestReadMoreUsersInner(RequestReadMoreUsers outer, Guid companyId, bool needFields)
		{
			Outer = outer;
			CompanyId = companyId;
			NeedFields = needFields;
		}
	}
}
