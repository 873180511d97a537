/*
 * Parameterless MediatR request answered with BaseResponse<ResponseToken>. It carries no input, so
 * whatever the handler needs is not in the request itself.
 */
using MediatR;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Identity.API.Contract.Responses;
using System.Text.Json.Serialization;

namespace Aura.Identity.API.Contract.Requests.User
{
	public class RequestCloudUserUpdateToken : IRequest<BaseResponse<ResponseToken>>
	{
		[JsonConstructor]
		public RequestCloudUserUpdateToken()
		{
			
		}
	}
}
