/*
 * Extends the ASP.NET Core Identity user manager with Entity Framework queries that fetch users by
 * id, by a set of ids or by company, each at a chosen loading depth. The deep variants eager-load
 * user roles with their role and the login sessions, the shallow variants load only the user rows,
 * and one variant loads roles without sessions. Every query is built on the base class's Users
 * queryable, so it needs a store that exposes an EF-backed IQueryable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Aura.Identity.Domain.Entities;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Aura.Identity.Infrastructure
{
    public class AuthUserManager<TUser> : UserManager<TUser> where TUser : User
    {
        public AuthUserManager(IUserStore<TUser> store,
                             IOptions<IdentityOptions> optionsAccessor,
                             IPasswordHasher<TUser> passwordHasher,
                             IEnumerable<IUserValidator<TUser>> userValidators,
                             IEnumerable<IPasswordValidator<TUser>> passwordValidators,
                             ILookupNormalizer keyNormalizer,
                             IdentityErrorDescriber errors,
                             IServiceProvider services,
                             ILogger<UserManager<TUser>> logger)
            : base(store, optionsAccessor, passwordHasher, userValidators, passwordValidators,
                  keyNormalizer, errors, services, logger)
        {
        }

        /// <summary>
        /// Replaces the base lookup so the returned user carries roles and sessions. A null or
        /// malformed id makes new Guid throw instead of returning null, and SingleOrDefaultAsync
        /// throws if more than one row matches.
        /// </summary>
        public override async Task<TUser?> FindByIdAsync(string userId)
        {
            var guid = new Guid(userId);
            return await Users
                .Include(it => it.UserRoles)
                .ThenInclude(it => it.Role)
                .Include(it => it.LoginSessions)
                .SingleOrDefaultAsync(it => it.Id.Equals(guid));
        }

        public virtual async Task<TUser?> FindByIdNoSessionsAsync(Guid userId)
        {
            return await Users
                .Include(it => it.UserRoles)
                .ThenInclude(it => it.Role)
                .SingleOrDefaultAsync(it => it.Id.Equals(userId));
        }

        /// <summary>
        /// Parses the id the same way as FindByIdAsync but includes no related data.
        /// </summary>
        public virtual async Task<TUser?> FindByIdShallowAsync(string userId)
        {
            var guid = new Guid(userId);
            return await Users
                .SingleOrDefaultAsync(it => it.Id.Equals(guid));
        }

        public virtual async Task<IEnumerable<TUser>> FindByIdsAsync(IEnumerable<Guid> ids)
        {
            return await Users
                .Include(it => it.UserRoles)
                .ThenInclude(it => it.Role)
                .Include(it => it.LoginSessions)
                .Where(it => ids.Contains(it.Id))
                .ToListAsync();
        }

        public virtual async Task<IEnumerable<TUser>> FindByIdsShallowAsync(IEnumerable<Guid> ids)
        {
            return await Users
                .Where(it => ids.Contains(it.Id))
                .ToListAsync();
        }

        public virtual async Task<IEnumerable<TUser>> FindByCompanyIdDeepAsync(Guid companyId)
        {
            return await Users
                .Include(it => it.UserRoles)
                .ThenInclude(it => it.Role)
                .Include(it => it.LoginSessions)
                .Where(it => it.CompanyId == companyId)
                .OrderByDescending(it => it.LoginSessions.Max(it => it.LastSeen))
                .ToListAsync();
        }

        public virtual async Task<IEnumerable<TUser>> FindByCompanyIdShallowAsync(Guid companyId)
        {
            return await Users
                .Where(it => it.CompanyId == companyId)
                .ToListAsync();
        }
    }
}
