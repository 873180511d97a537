/*
 * Reply wrapper for a sequence of ResponseLoginSession entries; the sequence reference is stored
 * as passed.
 */
namespace Aura.Identity.API.Contract.Responses
{
	public class ResponseLoginSessions
	{
		public IEnumerable<ResponseLoginSession> LoginSessions { get; }
		
		public ResponseLoginSessions(IEnumerable<ResponseLoginSession> loginSessions)
		{
			LoginSessions = loginSessions;
		}
	}
}
