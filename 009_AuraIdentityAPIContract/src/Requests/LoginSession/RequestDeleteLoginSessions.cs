/*
 * MediatR request naming several login sessions at once, answered with a BaseResponse wrapping
 * ResponseLoginSessionIds.
 */
using MediatR;
using Aura.API.Contract.Internal.BaseResponse;
using System.Text.Json.Serialization;
using Aura.Identity.API.Contract.Responses;

namespace Aura.Identity.API.Contract.Requests.LoginSession
{
	public class RequestDeleteLoginSessions : IRequest<BaseResponse<ResponseLoginSessionIds>>
	{
		/// <summary>
		/// The sequence reference is stored as passed, not copied.
		/// </summary>
		public IEnumerable<Guid> Ids { get; }

		[JsonConstructor]
		public RequestDeleteLoginSessions(IEnumerable<Guid> ids)
		{
			Ids = ids;
		}
	}
}
