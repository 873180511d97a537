using System.Text.Json.Serialization;

namespace Aura.Identity.API.Contract.Requests.User
{
	/// <summary>
	/// Request specifying user identifiers for which information is needed.
	/// </summary>
	/// <param name="Ids">The unique identifier of the user to retrieve. Cannot be empty.</param>
	public class RequestReadUserByIds
	{
		/// <summary>
		/// Identifiers are stored as passed. Duplicates or an empty list are not rejected here.
		/// </summary>
		public IEnumerable<Guid> Ids { get; }

		[JsonConstructor]
		public RequestReadUserByIds(IEnumerable<Guid> ids)
		{
			Ids = ids;
		}
	}
}
