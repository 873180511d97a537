/*
 * Plain sign-up payload, not itself a MediatR request, which RequestCloudUserCreateUserInner wraps
 * for dispatch.
 */
using System.Text.Json.Serialization;

namespace Aura.Identity.API.Contract.Requests.User
{
	public class RequestCloudUserCreateUser
	{
		public string FirstName { get; set; }
		public string SecondName { get; set; }
		public string? GoogleSub { get; set; }
		public string? WechatOpenId { get; set; }
		public string Password { get; set; }
		public string Email { get; set; }
		public string Code { get; set; }
		public int? RoleLevel { get; set; }
		/// <summary>
		/// Country is a plain nullable int here, unlike the Countries enum used by the company
		/// types.
		/// </summary>
		public int? Country { get; set; }
		
		/// <summary>
		/// JSON binds the arguments by parameter name. Positional callers must note that code comes
		/// before password and email. Role level and country default to null when omitted.
		/// </summary>
		[JsonConstructor]
		public RequestCloudUserCreateUser(string firstName, string secondName, string? googleSub,string? wechatOpenId, string code, string password, string email, int? roleLevel = default, int? country = default)
		{
			Password = password;
			Email = email;
			Code = code;
			FirstName = firstName;
			SecondName = secondName;
			GoogleSub = googleSub;
			WechatOpenId = wechatOpenId;
			RoleLevel = roleLevel;
			Country = country;
		}
	}
}
