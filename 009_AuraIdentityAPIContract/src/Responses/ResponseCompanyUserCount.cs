/*
 * Reply pairing an id with a user Count, both fixed at construction.
 */
namespace Aura.Identity.API.Contract.Responses
{
	public class ResponseCompanyUserCount
	{
		public Guid Id { get; }
		public int Count { get; }

		public ResponseCompanyUserCount(Guid id, int count)
		{
			Id = id;
			Count = count;
		}
	}
}
