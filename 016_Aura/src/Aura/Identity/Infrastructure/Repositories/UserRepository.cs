/*
 * Implements the identity module's user store operations on top of the ASP.NET Core Identity user
 * and role managers, wrapping each outcome in a RequestResult whose DbRequestStatus is Canceled,
 * Invalid or Ok. Every public method first checks the shared cancellation token and returns
 * Canceled before doing any work. Create, role changes and update delegate to the user manager and
 * then reload the user through ReadByIdAsync, so callers get the stored state rather than the
 * object they passed in. Filtered, sorted or paged queries are built directly on the manager's
 * Users set with Entity Framework Core includes, while simple lookups use the manager's own find
 * methods. An Ok status does not promise a payload, since several lookups return Ok with null when
 * nothing matches.
 */
using Aura.Identity.API.Contract.Requests.User;
using Aura.Identity.Domain.Entities;
using Aura.Identity.Domain.Repositories;
using Aura.Util;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Aura.Identity.Infrastructure.Repositories
{
    public class UserRepository : IUserRepository
    {
        private readonly AuthUserManager<User> _userManager;
        private readonly RoleManager<Role> _roleManager;
        private readonly ICancellationService _cancellationService;
        /// <summary>
        /// Read through the service on each access, so every check sees the service's current token
        /// rather than one captured at construction.
        /// </summary>
        private CancellationToken _cancellationToken => _cancellationService.CancellationToken;

        public UserRepository(
            AuthUserManager<User> userManager,
            RoleManager<Role> roleManager,
            ICancellationService cancellationService
            )
        {
            _userManager = userManager;
            _roleManager = roleManager;
            _cancellationService = cancellationService;
        }
        
        /// <summary>
        /// Creates the account with the email as both user name and email, assigns the named roles,
        /// and returns the user reloaded with its related data.
        /// </summary>
        public async Task<RequestResult<User>> CreateAsync(
            string email,
            string password,
            Guid companyId,
            IEnumerable<string> roleNames,
            string firstName,
            string secondName,
            int roleLevel = 1
            )
        {
            if (_cancellationToken.IsCancellationRequested) return new RequestResult<User>(DbRequestStatus.Canceled);

            var user = new User
            {
                UserName = email,
                Email = email,
                CompanyId = companyId,
                FirstName = firstName,
                SecondName = secondName,
                RoleLevel = roleLevel,
            };

            var createRes = await _userManager.CreateAsync(user, password);
            // Identity's validation messages, such as password rule or duplicate name errors, are
            // joined with ", " into the result's message so the caller can show why creation
            // failed.
            if (!createRes.Succeeded) return new RequestResult<User>(
                DbRequestStatus.Invalid,
                null,
                string.Join(", ", createRes.Errors.Select(a => a.Description))
                );

            // The user is looked up again by email after creation, and that stored record is used
            // for the role assignment and the final read.
            var resUser = await _userManager.FindByEmailAsync(user.Email);

            if (resUser == null) return new RequestResult<User>(DbRequestStatus.Invalid, null, "Could not create user");

            await _userManager.AddToRolesAsync(resUser, roleNames);

            return await ReadByIdAsync(resUser.Id, true);
        }

        /// <summary>
        /// Outcomes differ by case: an unknown email yields Invalid, a wrong password yields Ok
        /// with no payload, and a correct password yields Ok with the user loaded without its
        /// sessions.
        /// </summary>
        public async Task<RequestResult<User>> ReadByEmailPasswordAsync(string email, string password)
        {
            if (_cancellationToken.IsCancellationRequested) return new RequestResult<User>(DbRequestStatus.Canceled);

            var resUser = await _userManager.FindByEmailAsync(email);

            if (resUser == null) return new RequestResult<User>(DbRequestStatus.Invalid);

            if (!await _userManager.CheckPasswordAsync(resUser, password))
                return new RequestResult<User>(DbRequestStatus.Ok);

            resUser = await _userManager.FindByIdNoSessionsAsync(resUser.Id);

            return new RequestResult<User>(DbRequestStatus.Ok, resUser);
        }

        public async Task<RequestResult<User>> ReadByEmailAsync(string email)
        {
            if (_cancellationToken.IsCancellationRequested) return new RequestResult<User>(DbRequestStatus.Canceled);

            var resuser = await _userManager.FindByEmailAsync(email);

            // A missing user is reported as Ok with a null payload, not as Invalid.
            if (resuser == null) return new RequestResult<User>(DbRequestStatus.Ok);

            return await ReadByIdAsync(resuser.Id, isDeep: false);
        }

        /// <summary>
        /// isDeep chooses between the manager's full load and its shallow load; the result is Ok
        /// even when no user has that id, in which case the payload is null.
        /// </summary>
        public async Task<RequestResult<User>> ReadByIdAsync(Guid id, bool isDeep)
        {
            if (_cancellationToken.IsCancellationRequested) return new RequestResult<User>(DbRequestStatus.Canceled);

            var resUser = isDeep
                ? await _userManager.FindByIdAsync(id.ToString())
                : await _userManager.FindByIdShallowAsync(id.ToString());

            return new RequestResult<User>(DbRequestStatus.Ok, resUser);
        }

        public async Task<RequestResult<IEnumerable<User>>> ReadByIdsAsync(IEnumerable<Guid> ids, bool isDeep)
        {
            if (_cancellationToken.IsCancellationRequested)
                return new RequestResult<IEnumerable<User>>(DbRequestStatus.Canceled);

            var resUser = isDeep
                ? await _userManager.FindByIdsAsync(ids)
                : await _userManager.FindByIdsShallowAsync(ids);

            return new RequestResult<IEnumerable<User>>(DbRequestStatus.Ok, resUser);
        }

        [ExcludeFromCodeCoverage]
        public async Task<RequestResult<IEnumerable<User>>> ReadByCompanyIdPaged(
            Guid companyId,
            UserSortBy? sortBy,
            Aura.API.Contract.SortMode? sortMode,
            int pageSize, int page, IEnumerable<Guid> includeRoles, IEnumerable<Guid> excludeRoles)
        {
            if (_cancellationToken.IsCancellationRequested)
                return new RequestResult<IEnumerable<User>>(DbRequestStatus.Canceled);

            // Sessions and role links are included because the role filters and the LastSeen sort
            // below read them inside the query.
            var sourceQuery = _userManager.Users
                .Include(a => a.LoginSessions)
                .Include(a => a.UserRoles)
                .Where(a => a.CompanyId == companyId);

            // An empty includeRoles list means no role filter; otherwise a user is kept if any of
            // its roles is in the list.
            if (includeRoles.Any())
                sourceQuery = sourceQuery.Where(a => a.UserRoles.Any(a => includeRoles.Contains(a.RoleId)));

            // A user is dropped if any one of its roles is in excludeRoles, even when another role
            // matches includeRoles.
            if (excludeRoles.Any())
                sourceQuery = sourceQuery.Where(a => !a.UserRoles.Any(a => excludeRoles.Contains(a.RoleId)));

            // Sorting applies only when both sortBy and sortMode are given; otherwise no ordering
            // is added before paging. Every branch adds Id as a second key so equal values keep a
            // fixed order across pages.
            if (sortBy.HasValue && sortMode.HasValue)
            {
                switch (sortBy.Value)
                {
                    case UserSortBy.Email:
                        sourceQuery = sortMode.Value == Aura.API.Contract.SortMode.Ascending
                            ? sourceQuery.OrderBy(a => a.Email).ThenBy(a => a.Id)
                            : sourceQuery.OrderByDescending(a => a.Email).ThenBy(a => a.Id);
                        break;
                    case UserSortBy.FullName:
                        // The full name key is FirstName followed directly by SecondName with no
                        // separator.
                        sourceQuery = sortMode.Value == Aura.API.Contract.SortMode.Ascending
                            ? sourceQuery.OrderBy(a => a.FirstName + a.SecondName).ThenBy(a => a.Id)
                            : sourceQuery.OrderByDescending(a => a.FirstName + a.SecondName).ThenBy(a => a.Id);
                        break;
                    case UserSortBy.LastSeen:
                        sourceQuery =
                            sortMode.Value == Aura.API.Contract.SortMode.Ascending
                            ? sourceQuery.OrderByDescending(a => a.LoginSessions.Max(a => a.LastSeen)).ThenBy(a => a.Id)
                            : sourceQuery.OrderBy(a => a.LoginSessions.Max(a => a.LastSeen)).ThenBy(a => a.Id);
                        break;
                }
            }

            // page is zero-based: with pageSize 20, page 0 returns rows 0 to 19 and page 2 skips
            // 40 rows and returns rows 40 to 59.
            sourceQuery = sourceQuery
                .Skip(pageSize * page)
                .Take(pageSize);

            var res = await sourceQuery.ToListAsync(_cancellationToken);

            return new RequestResult<IEnumerable<User>>(DbRequestStatus.Ok, res);

        }

        /// <summary>
        /// Unlike the paged query, this loads every user of the company first and pages in memory.
        /// With from 10 and count 5 the result is items 10 to 14; a null from starts at 0 and a
        /// null count keeps the rest.
        /// </summary>
        public async Task<RequestResult<IEnumerable<User>>> ReadAllByCompanyId(Guid companyId, int? from, int? count, bool isDeep)
        {
            if (_cancellationToken.IsCancellationRequested) return new RequestResult<IEnumerable<User>>(DbRequestStatus.Canceled);

            var resUsers = isDeep
                ? await _userManager.FindByCompanyIdDeepAsync(companyId)
                : await _userManager.FindByCompanyIdShallowAsync(companyId);

            if (from.HasValue)
                resUsers = resUsers.Skip(from.Value).ToList();

            if (count.HasValue)
                resUsers = resUsers.Take(count.Value).ToList();

            return new RequestResult<IEnumerable<User>>(DbRequestStatus.Ok, resUsers);
        }

        public async Task<RequestResult<IEnumerable<User>>> ReadExeptsAsync(IEnumerable<Guid> ids)
        {
            if (_cancellationToken.IsCancellationRequested) return new RequestResult<IEnumerable<User>>(DbRequestStatus.Canceled);

            // The payload is the query itself, not a list: it returns every user whose id is not
            // in ids and runs only when the caller enumerates it.
            return await Task.Run(() => new RequestResult<IEnumerable<User>>
                (
                DbRequestStatus.Ok,
                _userManager.Users
                .Include(a => a.UserRoles)
                .ThenInclude(a => a.Role)
                .Where(a => !ids.Contains(a.Id))
                ), _cancellationToken);
        }

        public async Task<RequestResult<IEnumerable<Guid>>> ReadExcessAsync(IEnumerable<Guid> ids)
        {
            if (_cancellationToken.IsCancellationRequested) return new RequestResult<IEnumerable<Guid>>(DbRequestStatus.Canceled);

            // allIds is a deferred query over all user ids; the result keeps the given ids that
            // match no stored user, so ids 1, 2 and 9 against stored users 1 and 2 yield 9.
            var allIds = _userManager.Users
                .Include(a => a.UserRoles)
                .ThenInclude(a => a.Role)
                .Select(b => b.Id);

            return await Task.Run(() => new RequestResult<IEnumerable<Guid>>(DbRequestStatus.Ok, ids.Where(a => !allIds.Contains(a))), _cancellationToken);
        }
        
        public async Task<RequestResult<IEnumerable<User>>> ReadAdmins(Guid companyId)
        {
            if (_cancellationToken.IsCancellationRequested) return new RequestResult<IEnumerable<User>>(DbRequestStatus.Canceled);

            // A user counts as an admin if at least one of its roles is loaded and has IsAdmin
            // set; sessions are included so callers get them with each admin.
            var res = await _userManager.Users
                .Include(a => a.LoginSessions)
                .Include(a => a.UserRoles)
                .ThenInclude(a => a.Role)
                .Where(a => a.CompanyId == companyId)
                .Where(a => a.UserRoles.Count(a => a.Role != null && a.Role.IsAdmin) > 0)
                .ToListAsync(_cancellationToken);

            return new RequestResult<IEnumerable<User>>(DbRequestStatus.Ok, res);
        }

        public async Task<RequestResult<User>> ReadAccountOwner(Guid companyId)
        {
            if (_cancellationToken.IsCancellationRequested) return new RequestResult<User>(DbRequestStatus.Canceled);

            // Returns the first user of the company holding a role with IsBillingAccountOwner, or
            // Ok with a null payload when none has one; no ordering is applied before taking the
            // first.
            var res = await _userManager.Users
                .Include(a => a.UserRoles)
                .ThenInclude(a => a.Role)
                .Where(a => a.CompanyId == companyId)
                .Where(a => a.UserRoles.Count(a => a.Role != null && a.Role.IsBillingAccountOwner) > 0)
                .FirstOrDefaultAsync(_cancellationToken);

            return new RequestResult<User>(DbRequestStatus.Ok, res);
        }

        public async Task<RequestResult<User>> DeleteAsync(Guid id)
        {
            if (_cancellationToken.IsCancellationRequested) return new RequestResult<User>(DbRequestStatus.Canceled);

            // An empty Guid is rejected before any database read.
            if (id == Guid.Empty) return new RequestResult<User>(DbRequestStatus.Invalid);

            // The deep read is needed so UserRoles and their Role entries are loaded for the
            // billing owner check below.
            var resUser = await ReadByIdAsync(id, isDeep: true);

            if (resUser.Payload == null) return new RequestResult<User>(DbRequestStatus.Invalid);

            // Users holding a billing account owner role cannot be deleted; the message says so to
            // the caller.
            if (resUser.Payload.UserRoles.FirstOrDefault(a => a.Role.IsBillingAccountOwner) != null)
                return new RequestResult<User>(DbRequestStatus.Invalid, null, "Can't delete billing account owner");

            var delRes = await _userManager.DeleteAsync(resUser.Payload);

            if (!delRes.Succeeded) return new RequestResult<User>(DbRequestStatus.Invalid);

            // On success the read result taken before deletion is returned, so the caller gets the
            // deleted user's data.
            return resUser;
        }

        public async Task<RequestResult<User>> AddRoleAsync(User user, Guid idRole)
        {
            if (_cancellationToken.IsCancellationRequested) return new RequestResult<User>(DbRequestStatus.Canceled);

            if (idRole == Guid.Empty) return new RequestResult<User>(DbRequestStatus.Invalid);

            // The role is found by id but assigned by name, since the Identity user manager adds
            // and removes roles by role name.
            var resRole = await _roleManager.FindByIdAsync(idRole.ToString());

            if (resRole == null) return new RequestResult<User>(DbRequestStatus.Invalid);

            var addToRolesRes = await _userManager.AddToRoleAsync(user, resRole.Name);

            if (!addToRolesRes.Succeeded) return new RequestResult<User>(DbRequestStatus.Invalid);

            // Reloaded deeply so the returned user's roles include the one just added.
            return await ReadByIdAsync(user.Id, isDeep: true);
        }

        public async Task<RequestResult<User>> DeleteRoleAsync(User user, Guid idRole)
        {
            if (_cancellationToken.IsCancellationRequested) return new RequestResult<User>(DbRequestStatus.Canceled);

            if (idRole == Guid.Empty) return new RequestResult<User>(DbRequestStatus.Invalid);

            var resRole = await _roleManager.FindByIdAsync(idRole.ToString());

            if (resRole == null) return new RequestResult<User>(DbRequestStatus.Invalid);

            // The variable name is shared with AddRoleAsync, but here it holds the result of
            // removing the role.
            var addToRolesRes = await _userManager.RemoveFromRoleAsync(user, resRole.Name);

            if (!addToRolesRes.Succeeded) return new RequestResult<User>(DbRequestStatus.Invalid);

            return await ReadByIdAsync(user.Id, isDeep: true);
        }

        public async Task<RequestResult<User>> UpdateAsync(User user)
        {
            if (_cancellationToken.IsCancellationRequested) return new RequestResult<User>(DbRequestStatus.Canceled);

            var updateRes = await _userManager.UpdateAsync(user);

            if (!updateRes.Succeeded) return new RequestResult<User>(DbRequestStatus.Invalid);

            // Returns a shallow reload, not the deep one used after role changes.
            return await ReadByIdAsync(user.Id, false);
        }

        public async Task<RequestResult> ChangePasswordAsync(User user, string newPassword, string currentPassword)
        {
            if (_cancellationToken.IsCancellationRequested) return new RequestResult(DbRequestStatus.Canceled);

            // The parameters are passed in the order the user manager expects, current password
            // before new, which is the reverse of this method's own signature.
            var chngPassRes = await _userManager.ChangePasswordAsync(user, currentPassword, newPassword);

            return !chngPassRes.Succeeded
                ? new RequestResult(DbRequestStatus.Invalid)
                : new RequestResult(DbRequestStatus.Ok);

        }

        public async Task<RequestResult> UpdatePasswordAsync(User user, string newPassword)
        {
            if (_cancellationToken.IsCancellationRequested) return new RequestResult(DbRequestStatus.Canceled);

            // Removal must come first because Identity's AddPasswordAsync fails for a user who
            // already has a password; this path needs no current password.
            var updPassRes = await _userManager.RemovePasswordAsync(user);
            if (!updPassRes.Succeeded) return new RequestResult(DbRequestStatus.Invalid);

            var chngPassRes = await _userManager.AddPasswordAsync(user, newPassword);

            return !chngPassRes.Succeeded
                ? new RequestResult(DbRequestStatus.Invalid)
                : new RequestResult(DbRequestStatus.Ok);
        }

        [ExcludeFromCodeCoverage]
        public async Task<RequestResult> DeleteExpiredForgotTimeAsync(TimeSpan forgotPassCodeValidPeriod)
        {
            if (_cancellationToken.IsCancellationRequested) return new RequestResult(DbRequestStatus.Canceled);

            // The cutoff is the current UTC time minus forgotPassCodeValidPeriod; a user qualifies
            // only if a non-empty code exists and was requested before that cutoff.
            var threeDaysAgo = DateTime.UtcNow - forgotPassCodeValidPeriod;

            var res = _userManager.Users
                  .Where(a => a.ForgotPasswordCode != null
                  && a.ForgotPasswordCode.Length > 0
                  && a.ForgotPasswordAskTime < threeDaysAgo);

            // Each ForEachAsync runs the query again and sets one field on the loaded users: the
            // code is emptied, the attempt count reset to 0 and the ask time set to its default.
            await res.ForEachAsync(a => a.ForgotPasswordCode = "", _cancellationToken);
            await res.ForEachAsync(a => a.ForgotPasswordAttemptCount = 0, _cancellationToken);
            await res.ForEachAsync(a => a.ForgotPasswordAskTime = default, _cancellationToken);

            // The users are read first and updated one after another, as one context runs one
            // operation at a time. The results of the individual updates are not checked.
            foreach (var user in await res.ToListAsync(_cancellationToken))
                await _userManager.UpdateAsync(user);

            return new RequestResult(DbRequestStatus.Ok);
        }
    }
}
