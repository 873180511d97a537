/*
 * Reply carrying a sequence of login session ids, stored as passed.
 */
namespace Aura.Identity.API.Contract.Responses
{
	public class ResponseLoginSessionIds
	{
		public IEnumerable<Guid> Ids { get; }
        
		public ResponseLoginSessionIds(IEnumerable<Guid> ids)
		{
			Ids = ids;
		}
	}
}
