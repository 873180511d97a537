/*
 * Company reply whose id, name, Countries value, address and email are fixed at construction.
 */
namespace Aura.Identity.API.Contract.Responses
{
	public class ResponseCompany
	{
		public Guid Id { get; }
		public string Name { get; }
		/// <summary>
		/// Description is the only value not set by the constructor; it stays null until assigned.
		/// </summary>
		public string? Description { get; set; }
		public Countries Country { get; }
		public string Address { get; }
		public string Email { get; }

		public ResponseCompany(Guid id, string name, Countries country, string address, string email)
		{
			Id = id;
			Name = name;
			Country = country;
			Address = address;
			Email = email;
		}
	}
}
