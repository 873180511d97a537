/*
 * Reply wrapper for a sequence of ResponseRole entries, stored as passed.
 */
namespace Aura.Identity.API.Contract.Responses
{
	public class ResponseRoles
	{
		public IEnumerable<ResponseRole> Roles { get; }
        
		public ResponseRoles(IEnumerable<ResponseRole> roles)
		{
			Roles = roles;
		}
	}
}
