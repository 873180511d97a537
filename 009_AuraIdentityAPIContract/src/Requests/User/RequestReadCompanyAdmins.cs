/*
 * Payload naming the company whose admins are wanted, wrapped by the Inner request.
 */
namespace Aura.Identity.API.Contract.Requests.User
{
	public class RequestReadCompanyAdmins
	{
		public Guid CompanyId { get; set; }

		public RequestReadCompanyAdmins(Guid companyId)
		{
			CompanyId = companyId;
		}
	}
}
