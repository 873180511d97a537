/*
 * Paging payload with optional From and Count values. The constructor takes no arguments, so both
 * stay null unless assigned.
 */
using MediatR;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Identity.API.Contract.Responses;

namespace Aura.Identity.API.Contract.Requests.User
{
	public class RequestReadMoreUsers
	{
		public int? From { get; set; }
		public int? Count { get; set; }

		public RequestReadMoreUsers()
		{
		}
	}
}
