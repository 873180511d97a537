/*
 * Reply wrapper listing per-company user counts. The Companies property has a public setter.
 */
namespace Aura.Identity.API.Contract.Responses
{
	public class ResponseCompanyUserCounts
	{
		public IEnumerable<ResponseCompanyUserCount> Companies { get; set; }

		public ResponseCompanyUserCounts(IEnumerable<ResponseCompanyUserCount> companies)
		{
			Companies = companies;
		}
	}
}
