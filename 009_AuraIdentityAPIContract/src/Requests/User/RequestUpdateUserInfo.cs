/*
 * Payload made only of nullable settable properties; any left unassigned stay null.
 */
namespace Aura.Identity.API.Contract.Requests.User
{
	public class RequestUpdateUserInfo
	{
		public Guid? UserId { get; set; }

		public string? FirstName { get; set; }

		public string? SecondName { get; set; }

		public string? Phone { get; set; }
	}
}
