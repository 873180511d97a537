using MediatR;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Identity.API.Contract.Responses;

namespace Aura.Identity.API.Contract.Requests.User
{
	/// <summary>
	/// Inner part of read user by ID.
	/// </summary>
	/// <param name="Outer">The Outer part.</param>
	/// <param name="NeedDeep">Should request read deep or not.</param>
	public class RequestReadUserByIdInner : IRequest<BaseResponse<ResponseUser>>
	{
		/// <summary>
		/// The reply is a single user. NeedDeep is passed through to the handler.
		/// </summary>
		public RequestReadUserById Outer { get; }
		public bool NeedDeep { get; }

		public RequestReadUserByIdInner(RequestReadUserById outer, bool needDeep)
		{
			Outer = outer;
			NeedDeep = needDeep;
		}
	}
}
