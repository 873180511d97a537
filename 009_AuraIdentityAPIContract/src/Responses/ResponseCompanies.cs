/*
 * Reply wrapper holding a sequence of ResponseCompany entries; Companies can be replaced after
 * construction.
 */
namespace Aura.Identity.API.Contract.Responses
{
	public class ResponseCompanies
	{
		public IEnumerable<ResponseCompany> Companies { get; set; }

		public ResponseCompanies(IEnumerable<ResponseCompany> companies)
		{
			Companies = companies;
		}
	}
}
