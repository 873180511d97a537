using MediatR;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Identity.API.Contract.Responses;

namespace Aura.Identity.API.Contract.Requests.Company
{
	/// <summary>
	/// Deletes a company by their ID.
	/// </summary>
	/// <param name="Id">Company identifier.</param>
	public class RequestDeleteCompany : IRequest<BaseResponse<ResponseCompany>>
	{
		/// <summary>
		/// Deletes a company. The reply carries the deleted company.
		/// </summary>
		public Guid Id { get; set; }

		public RequestDeleteCompany(Guid id)
		{
			Id = id;
		}
	}
}
