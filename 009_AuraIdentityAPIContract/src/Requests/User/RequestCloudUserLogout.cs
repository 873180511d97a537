/*
 * Empty JSON payload with no fields, wrapped by RequestCloudUserLogoutInner.
 */
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Mvc;

namespace Aura.Identity.API.Contract.Requests.User
{
	public class RequestCloudUserLogout
	{
		[JsonConstructor]
		public RequestCloudUserLogout()
		{
		}
	}
}
