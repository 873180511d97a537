/*
 * Places connections in SignalR groups (company, company users, a single user, admin) by passing
 * the current connection context to IdentityHubService. On connect, after the base handling, a
 * connection that the base marks as authenticated joins its company-users group; other connections
 * are left in no group. Requests that name another user first read that user and compare their
 * company with the caller's "Company" claim.
 */
using Aura.Identity.API.Contract.HubClients;
using Aura.Identity.Domain.Repositories;
using Aura.Util;
using Aura.Util.Hubs;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.SignalR;

namespace Aura.Identity.Infrastructure.Hub
{
    public class IdentityHub : BaseHub<IIdentityHubClient>
    {
        private readonly IdentityHubService _hubService;
        private readonly IUserRepository _userRepository;
        private readonly ICancellationService _cancellationService;

        public IdentityHub(IdentityHubConnectionStorage storage, IdentityHubService hubService,
                           IUserRepository userRepository, ICancellationService cancellationService) :
            base(storage)
        {
            _hubService = hubService;
            _userRepository = userRepository;
            _cancellationService = cancellationService;
        }


        public override async Task OnConnectedAsync()
        {
            // The base handling runs first, and ConnectionAuthenticated is read only after it has
            // finished.
            await base.OnConnectedAsync();
            if (!ConnectionAuthenticated)
            {
                return;
            }
            // Get the HTTP context
            HttpContext? httpContext = Context.GetHttpContext();
            // Throwing here fails the connect with an error before any group is joined.
            if (httpContext == null)
            {
                throw new InvalidOperationException("The HTTP context cannot be resolved.");
            }
            await _hubService.AddToCompanyUsersGroup(Context);
        }

        [Authorize]
        public async Task AddToCompanyGroup()
        {
            await _hubService.AddToCompanyGroup(Context);
        }

        [Authorize]
        public async Task DeleteFromCompanyGroup()
        {
            await _hubService.DeleteFromCompanyGroup(Context);
        }

        [Authorize]
        public async Task AddToCompanyUsersGroup()
        {
            await _hubService.AddToCompanyUsersGroup(Context);
        }

        [Authorize]
        public async Task DeleteFromCompanyUsersGroup()
        {
            await _hubService.DeleteFromCompanyUsersGroup(Context);
        }

        [Authorize]
        public async Task AddToCompanyUserGroup(Guid userId)
        {
            // When the target user cannot be read or belongs to another company, the method
            // returns without joining and the caller gets no error.
            bool isOk = await IsUserInTheSameCompany(userId);
            if (!isOk)
            {
                return;
            }
            await _hubService.AddToUserGroup(Context, userId);
        }

        [Authorize]
        public async Task DeleteFromCompanyUserGroup(Guid userId)
        {
            bool isOk = await IsUserInTheSameCompany(userId);
            if (!isOk)
            {
                return;
            }
            await _hubService.DeleteFromUserGroup(Context, userId);
        }

        /// <summary>
        /// Joining needs the AuraAdmin role, while leaving at DeleteFromAuraAdminUserGroup needs
        /// only an authenticated caller.
        /// </summary>
        [Authorize(Roles = "AuraAdmin")]
        public async Task AddToAuraAdminUserGroup()
        {
            await _hubService.AddToAuraAdminGroup(Context);
        }

        [Authorize]
        public async Task DeleteFromAuraAdminUserGroup()
        {
            await _hubService.DeleteFromAuraAdminGroup(Context);
        }


        /// <summary>
        /// Returns true only when the stored user's CompanyId equals the caller's claim, e.g. both
        /// parse to the same Guid; a failed read or a missing user gives false.
        /// </summary>
        private async Task<bool> IsUserInTheSameCompany(Guid userId)
        {
            RequestResult<Domain.Entities.User?> readResult = await _userRepository.ReadByIdAsync(userId, false);
            if (!readResult.IsOk() || readResult.Payload == null)
            {
                return false;
            }
            Guid userCompanyId = readResult.Payload.CompanyId;
            var claim = Context.User.FindFirst("Company");
            // A missing Company claim throws instead of returning false.
            if (claim == null)
            {
                throw new NullReferenceException(nameof(IdentityHub) + "." + nameof(IsUserInTheSameCompany));
            }
            // The Guid constructor throws FormatException if the claim value is not a GUID.
            Guid contextCompanyId = new(claim.Value);
            return userCompanyId == contextCompanyId;
        }
    }
}
