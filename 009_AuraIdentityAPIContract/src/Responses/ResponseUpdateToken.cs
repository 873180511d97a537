/*
 * Holds the same token fields as ResponseToken, but carries a CompanyId where ResponseToken
 * carries the full ResponseUser.
 */
namespace Aura.Identity.API.Contract.Responses
{
	public class ResponseUpdateToken
	{
		public string Token { get; }
		public string RefreshToken { get; }
		public DateTime ValidBeforeToken { get; }
		public DateTime ValidBeforeRefreshToken { get; }
		public Guid LoginSessionId { get; }
		public Guid CompanyId { get; }

		/// <summary>
		/// Arguments are positional: both tokens come first, then their two validity times in the
		/// same order. The two Guid arguments can also be swapped without a compile error.
		/// </summary>
		public ResponseUpdateToken(string token, string refreshToken, DateTime validBeforeToken, DateTime validBeforeRefreshToken, Guid loginSessionId, Guid companyId)
		{
			Token = token;
			RefreshToken = refreshToken;
			ValidBeforeToken = validBeforeToken;
			ValidBeforeRefreshToken = validBeforeRefreshToken;
			LoginSessionId = loginSessionId;
			CompanyId = companyId;
		}
	}
}
