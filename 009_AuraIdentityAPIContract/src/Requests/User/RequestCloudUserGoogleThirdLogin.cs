/*
 * MediatR request carrying a single token string, answered with BaseResponse<ResponseToken>.
 */
using MediatR;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Identity.API.Contract.Responses;
using System.Text.Json.Serialization;

namespace Aura.Identity.API.Contract.Requests.User
{
	public class RequestCloudUserGoogleThirdLogin : IRequest<BaseResponse<ResponseToken>>
	{
		public string Token { get; }

		/// <summary>
		/// This property is not a constructor parameter, so it stays 0 unless assigned afterwards.
		/// </summary>
		public int type

		{ get; set; }

		[JsonConstructor]
		public RequestCloudUserGoogleThirdLogin(string token)
		{
			Token = token;
		}
	}
}
