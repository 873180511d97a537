/*
 * MediatR envelope around RequestReadCompanyAdmins plus a NeedFields flag, answered with
 * BaseResponse<ResponseUsers>. Both properties have public setters, so either can change after
 * construction.
 */
using MediatR;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Identity.API.Contract.Responses;

namespace Aura.Identity.API.Contract.Requests.User
{
	public class RequestReadCompanyAdminsInner : IRequest<BaseResponse<ResponseUsers>>
	{
		public RequestReadCompanyAdmins Outer { get; set; }
		public bool NeedFields { get; set; }

		public RequestReadCompanyAdminsInner(RequestReadCompanyAdmins outer, bool needFields)
		{
			Outer = outer;
			NeedFields = needFields;
		}
	}
}
