/*
 * Carries what is needed to create a company plus one user, sent through MediatR and answered with
 * a BaseResponse wrapping ResponseNewCompany.
 */
using MediatR;
using System.Text.Json.Serialization;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Identity.API.Contract.Requests.User;
using Aura.Identity.API.Contract.Responses;

namespace Aura.Identity.API.Contract.Requests.Company
{
	public class RequestCreateCompany : IRequest<BaseResponse<ResponseNewCompany>>
	{
		public string Name { get; }
		/// <summary>
		/// Description is not a constructor parameter. JSON fills it through the init accessor
		/// after construction, so it stays null when absent.
		/// </summary>
		public string? Description { get; init; }
		public Countries Country { get; }
		public string Address { get; }
		public string Email { get; }
		public RequestCreateUser User { get; }

		[JsonConstructor]
		public RequestCreateCompany(string name, Countries country, string address, string email, RequestCreateUser user)
		{
			Name = name;
			Country = country;
			Address = address;
			Email = email;
			User = user;
		}
	}
}
