using MediatR;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Identity.API.Contract.Responses;

namespace Aura.Identity.API.Contract.Requests.User
{
	/// <summary>
	/// Inner part of request specifying user identifiers for which information is needed.
	/// </summary>
	/// <param name="Outer">The Outer part.</param>
	/// <param name="NeedDeep">Should request read deep or not.</param>
	public class RequestReadUserByIdsInner : IRequest<BaseResponse<ResponseUsers>>
	{
		/// <summary>
		/// The reply is a list of users. NeedDeep is passed through to the handler.
		/// </summary>
		public RequestReadUserByIds Outer { get; }
		public bool NeedDeep { get; }

		public RequestReadUserByIdsInner(RequestReadUserByIds outer, bool needDeep)
		{
			Outer = outer;
			NeedDeep = needDeep;
		}
	}
}
