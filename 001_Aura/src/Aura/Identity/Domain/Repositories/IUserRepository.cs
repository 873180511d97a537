/*
 * Declares the storage contract for users. It covers creation, lookups by email, id and company,
 * paged reads with sort and role filters, role membership changes, updates, password changes and
 * clearing of expired forgot-password data. Every method is asynchronous and reports its outcome
 * through a RequestResult, which wraps a User, a sequence of users, a sequence of ids, or no
 * value.
 */
using Aura.Identity.Domain.Entities;
using Aura.Util;
using Aura.API.Contract;
using Aura.Identity.API.Contract.Requests.User;

namespace Aura.Identity.Domain.Repositories;

public interface IUserRepository
{
    Task<RequestResult<User>> CreateAsync(
        string email, 
        string password, 
        Guid companyId, 
        IEnumerable<string> roleNames,
        string firstName,
        string secondName,
        int roleLevel);

    Task<RequestResult<User>> ReadByEmailPasswordAsync(string email, string password);

    Task<RequestResult<User>> ReadByEmailAsync(string email);

    /// <summary>
    /// The isDeep flag is passed through unchanged, and its effect on loading is left to the
    /// implementation.
    /// </summary>
    Task<RequestResult<User>> ReadByIdAsync(Guid id, bool isDeep);

    Task<RequestResult<IEnumerable<User>>> ReadByIdsAsync(IEnumerable<Guid> ids, bool isDeep);

    /// <summary>
    /// from and count are nullable, so a caller can leave either bound unset.
    /// </summary>
    Task<RequestResult<IEnumerable<User>>> ReadAllByCompanyId(Guid companyId, int? from, int? count, bool isDeep);

    /// <summary>
    /// Page size and page number are required here, while sort and sort mode may be null and roles
    /// are filtered by include and exclude id lists.
    /// </summary>
    Task<RequestResult<IEnumerable<User>>> ReadByCompanyIdPaged(Guid companyId, UserSortBy? sortBy, SortMode? sortMode, int pageSize, int page, IEnumerable<Guid> includeRoles, IEnumerable<Guid> excludeRoles);

    Task<RequestResult<IEnumerable<User>>> ReadExeptsAsync(IEnumerable<Guid> ids);

    /// <summary>
    /// Returns ids rather than User objects.
    /// </summary>
    Task<RequestResult<IEnumerable<Guid>>> ReadExcessAsync(IEnumerable<Guid> ids);

    Task<RequestResult<IEnumerable<User>>> ReadAdmins(Guid companyId);

    Task<RequestResult<User>> ReadAccountOwner(Guid companyId);

    Task<RequestResult<User>> DeleteAsync(Guid id);

    Task<RequestResult<User>> AddRoleAsync(User user, Guid idRole);

    Task<RequestResult<User>> DeleteRoleAsync(User user, Guid idRole);

    Task<RequestResult<User>> UpdateAsync(User user);

    /// <summary>
    /// Unlike UpdatePasswordAsync, this also takes the current password.
    /// </summary>
    Task<RequestResult> ChangePasswordAsync(User user, string newPassword, string currentPassword);

    Task<RequestResult> UpdatePasswordAsync(User user, string newPassword);

    /// <summary>
    /// The TimeSpan is the validity period that decides which forgot-password data counts as
    /// expired.
    /// </summary>
    Task<RequestResult> DeleteExpiredForgotTimeAsync(TimeSpan forgotPassCodeValidPeriod);
}
