using System.Text.Json.Serialization;

namespace Aura.Identity.API.Contract.Requests.User
{
	/// <summary>
	/// Read user by ID.
	/// </summary>
	/// <param name="Id">The unique identifier of the user to retrieve. Cannot be empty.</param>
	public class RequestReadUserById
	{
		/// <summary>
		/// Outer body identifying one user. It is sent through RequestReadUserByIdInner.
		/// </summary>
		public Guid Id { get; }

		[JsonConstructor]
		public RequestReadUserById(Guid id)
		{
			Id = id;
		}
	}
}
