/*
 * MediatR request to read one company by Id, answered with BaseResponse<ResponseCompany>. The
 * NeedFields flag is fixed when the request is built.
 */
using MediatR;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Identity.API.Contract.Responses;

namespace Aura.Identity.API.Contract.Requests.Company
{
	public class RequestReadCompanyInner : IRequest<BaseResponse<ResponseCompany>>
	{
		public Guid Id { get; }
		public bool NeedFields { get; }

		public RequestReadCompanyInner(Guid id, bool needFields)
		{
			Id = id;
			NeedFields = needFields;
		}
	}
}
