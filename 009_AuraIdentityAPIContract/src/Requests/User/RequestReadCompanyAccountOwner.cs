/*
 * MediatR request for one user of a company, answered with BaseResponse<ResponseUser>. CompanyId
 * can still be set after construction.
 */
using MediatR;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Identity.API.Contract.Responses;

namespace Aura.Identity.API.Contract.Requests.User
{
	public class RequestReadCompanyAccountOwner : IRequest<BaseResponse<ResponseUser>>
	{
		public Guid CompanyId { get; set; }

		public RequestReadCompanyAccountOwner(Guid companyId)
		{
			CompanyId = companyId;
		}
	}
}
