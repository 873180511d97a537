/*
 * User reply holding the id, company id, role ids, nested login sessions, names, email, phone, an
 * int RoleLevel and an optional avatar URL, all fixed at construction.
 */
namespace Aura.Identity.API.Contract.Responses
{
	public class ResponseUser
	{
		public Guid Id { get; }
		public Guid IdCompany { get; }
		/// <summary>
		/// Only role ids are held here; ResponseRole records are returned separately, in
		/// ResponseRoles.
		/// </summary>
		public IEnumerable<Guid> IdsRole { get; }
		/// <summary>
		/// Both sequences are stored as passed, not copied.
		/// </summary>
		public IEnumerable<ResponseLoginSession> LoginSessions { get; }
		public string FirstName { get; }
		public string SecondName { get; }
		public string Email { get; }
		public string Phone { get; }
		public int RoleLevel { get; }
		/// <summary>
		/// AvatarUrl is the only reference property annotated as nullable; Phone and the names are
		/// declared non-nullable.
		/// </summary>
		public string? AvatarUrl { get; }

		public ResponseUser(Guid id, Guid idCompany, IEnumerable<Guid> idsRole, IEnumerable<ResponseLoginSession> loginSessions, string firstName, string secondName, string email, string phone, int roleLevel, string? avatarUrl)
		{
			Id = id;
			IdCompany = idCompany;
			IdsRole = idsRole;
			LoginSessions = loginSessions;
			FirstName = firstName;
			SecondName = secondName;
			Email = email;
			Phone = phone;
			RoleLevel = roleLevel;
			AvatarUrl = avatarUrl;
		}
	}
}
