/*
 * Reply carrying only the id of one login session.
 */
namespace Aura.Identity.API.Contract.Responses
{
	public class ResponseLoginSessionId
	{
		public Guid Id { get; }

		public ResponseLoginSessionId(Guid id)
		{
			Id = id;
		}
	}
}
