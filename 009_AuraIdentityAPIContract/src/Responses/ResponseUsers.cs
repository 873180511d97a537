/*
 * Reply wrapper for a sequence of ResponseUser records, stored as passed.
 */
namespace Aura.Identity.API.Contract.Responses
{
	public class ResponseUsers
	{
		public IEnumerable<ResponseUser> Users { get; }
        
		public ResponseUsers(IEnumerable<ResponseUser> users)
		{
			Users = users;
		}
	}
}
