/*
 * MediatR envelope around the empty logout payload, answered with a bare BaseResponse carrying no
 * data.
 */
using MediatR;
using Aura.API.Contract.Internal.BaseResponse;

namespace Aura.Identity.API.Contract.Requests.User
{
	public class RequestCloudUserLogoutInner : IRequest<BaseResponse>
	{
		public RequestCloudUserLogout Outer { get; }

		public RequestCloudUserLogoutInner(RequestCloudUserLogout outer)
		{
			Outer = outer;
		}
	}
}
