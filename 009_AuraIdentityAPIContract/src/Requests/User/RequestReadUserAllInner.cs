/*
 * MediatR request for the users of one company, answered with BaseResponse<ResponseUsers>.
 * NeedFields is a flag fixed at construction.
 */
using MediatR;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Identity.API.Contract.Responses;

namespace Aura.Identity.API.Contract.Requests.User
{
	public class RequestReadUserAllInner : IRequest<BaseResponse<ResponseUsers>>
	{
		public Guid CompanyId { get; }
		public bool NeedFields { get; }
		public RequestReadUserAllInner(Guid companyId, bool needFields)
		{
			CompanyId = companyId;
			NeedFields = needFields;
		}
	}
}
