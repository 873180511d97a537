/*
 * Reply linking one user id to one role id; both stay settable after construction.
 */
namespace Aura.Identity.API.Contract.Responses
{
	public class ResponseUserRole
	{
		public Guid UserId { get; set; }
		public Guid RoleId { get; set; }

		public ResponseUserRole(Guid userId, Guid roleId)
		{
			UserId = userId;
			RoleId = roleId;
		}
	}
}
