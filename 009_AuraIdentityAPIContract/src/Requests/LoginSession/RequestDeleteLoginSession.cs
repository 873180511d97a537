/*
 * MediatR request naming one login session by its id, answered with a BaseResponse wrapping
 * ResponseLoginSessionId.
 */
using MediatR;
using Aura.API.Contract.Internal.BaseResponse;
using System.Text.Json.Serialization;
using Aura.Identity.API.Contract.Responses;

namespace Aura.Identity.API.Contract.Requests.LoginSession;

public class RequestDeleteLoginSession : IRequest<BaseResponse<ResponseLoginSessionId>>
{
	/// <summary>
	/// Because the property is init, an object initializer can replace the constructor's value.
	/// </summary>
	public Guid IdLoginSession { get; init; }

	[JsonConstructor]
	public RequestDeleteLoginSession(Guid idLoginSession)
	{
		IdLoginSession = idLoginSession;
	}
}
