/*
 * Reply to company creation, pairing the company record with the ResponseUser held as Admin.
 */
namespace Aura.Identity.API.Contract.Responses
{
	public class ResponseNewCompany
	{
		public ResponseCompany Company { get; }
		public ResponseUser Admin { get; }

		public ResponseNewCompany(ResponseCompany company, ResponseUser admin)
		{
			Company = company;
			Admin = admin;
		}
	}
}
