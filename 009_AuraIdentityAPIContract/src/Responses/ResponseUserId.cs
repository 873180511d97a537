/*
 * Reply carrying only a user id; RequestDeleteUser is answered with it.
 */
namespace Aura.Identity.API.Contract.Responses
{
	public class ResponseUserId
	{
		public Guid Id { get; }
        
		public ResponseUserId(Guid id)
		{
			Id = id;
		}
	}
}
