using MediatR;
using System.Text.Json.Serialization;
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Identity.API.Contract.Responses;

namespace Aura.Identity.API.Contract.Requests.User
{
	/// <summary>
	/// Represents a request for a paginated queue of users.
	/// </summary>
	/// <param name="CompanyId">The identifier of the company whose users should be retrieved.</param>
	/// <param name="SortBy">Specifies the property of the operations' task to sort by, or null to use the default sorting order.</param>
	/// <param name="SortMode">The direction in which to sort, either ascending or descending.</param>
	/// <param name="PageSize">The number of records to return per page; must be greater than zero.</param>
	/// <param name="Page">The zero-based index of the page to retrieve.</param>
	/// <param name="IncludeRoles">Only users with these roles are retrieved, if specified; then ExcludeRoles is not used.</param>
	/// <param name="ExcludeRoles">The roles which the retrieved users must not have; effective only if IncludeRoles is null.</param>
	public class RequestReadUsersPaged : IRequest<BaseResponse<ResponseUsers>>
	{
		public Guid CompanyId { get; }
		public UserSortBy? SortBy { get; }
		public SortMode? SortMode { get; }
		public int PageSize { get; }
		public int Page { get; }

		public IEnumerable<Guid> IncludeRoles { get; }
		public IEnumerable<Guid> ExcludeRoles { get; }

		/// <summary>
		/// The constructor does not check that PageSize is greater than zero or that Page is
		/// non-negative. For example, Page 2 with PageSize 20 starts at record 40 under zero-based
		/// paging. Both role lists are stored as passed.
		/// </summary>
		public RequestReadUsersPaged(Guid companyId, UserSortBy? sortBy, SortMode? sortMode, int pageSize,
			int page, IEnumerable<Guid> includeRoles, IEnumerable<Guid> excludeRoles)
		{
			CompanyId = companyId;
			SortBy = sortBy;
			SortMode = sortMode;
			PageSize = pageSize;
			Page = page;
			IncludeRoles = includeRoles;
			ExcludeRoles = excludeRoles;
		}
	}
}
