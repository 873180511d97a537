/*
 * MediatR request to find one user by an email string, answered with BaseResponse<ResponseUser>.
 * JSON binds Email through the constructor.
 */
using MediatR;
using System.Text.Json.Serialization;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Identity.API.Contract.Responses;

namespace Aura.Identity.API.Contract.Requests.User
{
	public class RequestReadUserByEmail : IRequest<BaseResponse<ResponseUser>>
	{
		public string Email { get; }

		[JsonConstructor]
		public RequestReadUserByEmail(string email)
		{
			Email = email;
		}
	}
}
