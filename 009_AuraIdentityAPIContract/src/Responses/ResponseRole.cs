/*
 * Role reply holding an id, a name and five separate boolean flags, all fixed at construction; a
 * role can carry any combination of flags.
 */
namespace Aura.Identity.API.Contract.Responses
{
	public class ResponseRole
	{
		public Guid Id { get; }
		public string Name { get; }
		public bool IsAdmin { get; }
		public bool IsSuperAdmin { get; }
		public bool IsBillingAccountAdmin { get; }
		public bool IsBillingAccountOwner { get; }
		public bool IsConnectUser { get; }

		/// <summary>
		/// The booleans are positional in the order admin, super admin, billing account admin,
		/// billing account owner, connect user. Swapping two arguments mislabels the role without
		/// any error.
		/// </summary>
		public ResponseRole(Guid id, string name, bool isAdmin, bool isSuperAdmin, bool isBillingAccountAdmin, bool isBillingAccountOwner, bool isConnectUser)
		{
			Id = id;
			Name = name;
			IsAdmin = isAdmin;
			IsSuperAdmin = isSuperAdmin;
			IsBillingAccountAdmin = isBillingAccountAdmin;
			IsBillingAccountOwner = isBillingAccountOwner;
			IsConnectUser = isConnectUser;
		}
	}
}
