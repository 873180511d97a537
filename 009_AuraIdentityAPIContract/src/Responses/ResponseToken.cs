/*
 * Token reply holding an access token, a refresh token, the time before which each is valid, the
 * login session id and the full user record.
 */
namespace Aura.Identity.API.Contract.Responses
{
	public class ResponseToken
	{
		public string Token { get; }
		public string RefreshToken { get; }
		public DateTime ValidBeforeToken { get; }
		public DateTime ValidBeforeRefreshToken { get; }
		public Guid LoginSessionId { get; }
		public ResponseUser ResponseUser { get; }

		/// <summary>
		/// Arguments are positional: both tokens come first, then their two validity times in the
		/// same order, so swapping the DateTime arguments compiles but mislabels them.
		/// </summary>
		public ResponseToken(string token, string refreshToken, DateTime validBeforeToken, DateTime validBeforeRefreshToken, Guid loginSessionId, ResponseUser responseUser)
		{
			Token = token;
			RefreshToken = refreshToken;
			ValidBeforeToken = validBeforeToken;
			ValidBeforeRefreshToken = validBeforeRefreshToken;
			LoginSessionId = loginSessionId;
			ResponseUser = responseUser;
		}
	}
}
