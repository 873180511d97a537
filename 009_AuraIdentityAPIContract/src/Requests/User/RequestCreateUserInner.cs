using MediatR;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Identity.API.Contract.Responses;

namespace Aura.Identity.API.Contract.Requests.User
{
	/// <summary>
	/// Inner part of request to create a new user.
	/// </summary>
	/// <param name="RequestOuter">The Outer part.</param>
	/// <param name="CompanyId">The ID of the company this user is to be associated with.</param>
	public class RequestCreateUserInner : IRequest<BaseResponse<ResponseUser>>
	{
		/// <summary>
		/// Dispatchable wrapper around RequestCreateUser, adding the company the user is created
		/// in.
		/// </summary>
		public RequestCreateUser RequestOuter { get; }
		public Guid CompanyId { get; }

		public RequestCreateUserInner(RequestCreateUser requestOuter, Guid companyId)
		{
			RequestOuter = requestOuter;
			CompanyId = companyId;
		}
	}
}
