/*
 * Manages SignalR group membership for callers and pushes identity change notifications to
 * clients. The membership methods build a group name through HubData, usually from the caller's
 * Company claim, and pass it to the base class's AddToGroup or DeleteFromGroup. The On* methods
 * map a domain entity to a response through the mapper. They send it through the base class's
 * HubContext, typically first to the affected user's own connections and then to one or more
 * groups. A client receives group messages only after the matching Add method has put its
 * connection in that group.
 */
using Aura.Identity.API.Contract.HubClients;
using Aura.Identity.Domain.Entities;
using Aura.Identity.Domain.Hub;
using Aura.Identity.Domain.Mappers;
using Aura.Util.Hubs;
using Microsoft.AspNetCore.SignalR;
using System.Security.Claims;

namespace Aura.Identity.Infrastructure.Hub
{
    public class IdentityHubService : BaseHubService<IdentityHub, IIdentityHubClient>, IIdentityHubService
    {
        private readonly IMapper _mapper;

        /// <summary>
        /// The hub context and connection storage go to the base class, which exposes the context
        /// as HubContext for every On* method below.
        /// </summary>
        public IdentityHubService(IHubContext<IdentityHub, IIdentityHubClient> hubContext, IMapper mapper,
                                  IdentityHubConnectionStorage identityHubConnectionStorage)
            : base(hubContext, identityHubConnectionStorage)
        {
            _mapper = mapper;
        }


        /// <summary>
        /// Every company-scoped membership method goes through this, so a caller without a Company
        /// claim cannot join or leave any company, user or users group.
        /// </summary>
        private Claim GetClaim(HubCallerContext context)
        {
            var claim = context.User.FindFirst("Company");
            // A missing claim raises NullReferenceException naming this class and method, instead
            // of returning null.
            if (claim == null)
            {
                throw new NullReferenceException(nameof(IdentityHubService) + "." + nameof(GetClaim));
            }
            return claim;
        }


        public async Task AddToCompanyGroup(HubCallerContext context)
        {
            // The claim value must be a Guid string; otherwise the Guid constructor throws
            // FormatException before any group change happens.
            Guid companyId = new(GetClaim(context).Value);
            await AddToGroup(context, HubData.GetCompanyGroupName(companyId));
        }

        public async Task DeleteFromCompanyGroup(HubCallerContext context)
        {
            Guid companyId = new(GetClaim(context).Value);
            await DeleteFromGroup(context, HubData.GetCompanyGroupName(companyId));
        }

        /// <summary>
        /// The company part of the group name comes from the caller's claim, but userId comes from
        /// the argument, so the group pairs the caller's company with whatever user id is passed.
        /// </summary>
        public async Task AddToUserGroup(HubCallerContext context, Guid userId)
        {
            Guid companyId = new(GetClaim(context).Value);
            await AddToGroup(context, HubData.GetUserGroupName(companyId, userId));
        }

        public async Task DeleteFromUserGroup(HubCallerContext context, Guid userId)
        {
            Guid companyId = new(GetClaim(context).Value);
            await DeleteFromGroup(context, HubData.GetUserGroupName(companyId, userId));
        }

        public async Task AddToCompanyUsersGroup(HubCallerContext context)
        {
            Guid companyId = new(GetClaim(context).Value);
            await AddToGroup(context, HubData.GetUsersGroupName(companyId));
        }

        public async Task DeleteFromCompanyUsersGroup(HubCallerContext context)
        {
            Guid companyId = new(GetClaim(context).Value);
            await DeleteFromGroup(context, HubData.GetUsersGroupName(companyId));
        }

        /// <summary>
        /// Unlike the company groups, the admin group needs no claim, so this never fails for lack
        /// of one.
        /// </summary>
        public async Task AddToAuraAdminGroup(HubCallerContext context)
        {
            await AddToGroup(context, HubData.GetAuraAdminGroupName());
        }

        public async Task DeleteFromAuraAdminGroup(HubCallerContext context)
        {
            await DeleteFromGroup(context, HubData.GetAuraAdminGroupName());
        }

        
        


        /// <summary>
        /// Sends first to the session owner's connections, addressed by the user id as a string,
        /// then to the company's users group named from the companyId argument; an owner connection
        /// that is also in that group receives the message twice.
        /// </summary>
        public async Task OnDeleteLoginSession(LoginSession loginSession, Guid companyId)
        {
            var response = _mapper.Map(loginSession);
            await HubContext.Clients.User(loginSession.UserId.ToString()).ReceiveDeleteLoginSession(response);
            string groupName = HubData.GetUsersGroupName(companyId);
            await HubContext.Clients.Group(groupName).ReceiveDeleteLoginSession(response);
        }

        /// <summary>
        /// Same two-step delivery as OnDeleteLoginSession, using the new-sign-in client method.
        /// </summary>
        public async Task OnAddLoginSession(LoginSession loginSession, Guid companyId)
        {
            var response = _mapper.Map(loginSession);
            await HubContext.Clients.User(loginSession.UserId.ToString()).ReceiveNewSignIn(response);
            string groupName = HubData.GetUsersGroupName(companyId);
            await HubContext.Clients.Group(groupName).ReceiveNewSignIn(response);
        }

        public async Task OnUpdateLoginSession(LoginSession loginSession, Guid companyId)
        {
            var response = _mapper.Map(loginSession);
            await HubContext.Clients.User(loginSession.UserId.ToString()).ReceiveUpdateLoginSession(response);
            string groupName = HubData.GetUsersGroupName(companyId);
            await HubContext.Clients.Group(groupName).ReceiveUpdateLoginSession(response);
        }


        public async Task OnAddUserRole(User user, Guid roleId)
        {
            // This mapper overload builds the response from the user together with the affected
            // role id.
            var response = _mapper.Map(user, roleId);
            await HubContext.Clients.User(user.Id.ToString()).ReceiveAddUserRole(response);
            string groupName = HubData.GetUsersGroupName(user.CompanyId);
            string userGroupName = HubData.GetUserGroupName(user.CompanyId, user.Id);
            List<string> groups = new()
            {
                groupName,
                userGroupName
            };
            // After the direct send to the user, one call reaches the connections in both the
            // company users group and this user's personal group.
            await HubContext.Clients.Groups(groups).ReceiveAddUserRole(response);
        }

        public async Task OnDeleteUserRole(User user, Guid roleId)
        {
            var response = _mapper.Map(user, roleId);
            await HubContext.Clients.User(user.Id.ToString()).ReceiveDeleteUserRole(response);
            string groupName = HubData.GetUsersGroupName(user.CompanyId);
            string userGroupName = HubData.GetUserGroupName(user.CompanyId, user.Id);
            List<string> groups = new()
            {
                groupName,
                userGroupName
            };
            await HubContext.Clients.Groups(groups).ReceiveDeleteUserRole(response);
        }

        /// <summary>
        /// New and deleted users are announced only to the company's users group, not to the user's
        /// own connections.
        /// </summary>
        public async Task OnAddUser(User user)
        {
            var response = _mapper.Map(user);
            string groupName = HubData.GetUsersGroupName(user.CompanyId);
            await HubContext.Clients.Group(groupName).ReceiveAddUser(response);
        }

        public async Task OnDeleteUser(User user)
        {
            var response = _mapper.Map(user);
            string groupName = HubData.GetUsersGroupName(user.CompanyId);
            await HubContext.Clients.Group(groupName).ReceiveDeleteUser(response);
        }

        public async Task OnUpdateUserEmail(User user)
        {
            var response = _mapper.Map(user);
            await HubContext.Clients.User(user.Id.ToString()).ReceiveUpdateUserEmail(response);
            string groupName = HubData.GetUsersGroupName(user.CompanyId);
            await HubContext.Clients.Group(groupName).ReceiveUpdateUserEmail(response);
        }

        public async Task OnUpdateUserInfo(User user)
        {
            var response = _mapper.Map(user);
            await HubContext.Clients.User(user.Id.ToString()).ReceiveUpdateInfoUser(response);
            string groupName = HubData.GetUsersGroupName(user.CompanyId);
            await HubContext.Clients.Group(groupName).ReceiveUpdateInfoUser(response);
        }

        /// <summary>
        /// The user and the company's users group are notified first and AbortUser runs last, so
        /// the disconnect message is sent while the user's connections are still open.
        /// </summary>
        public async Task OnUserForceDisconnect(User user)
        {
            var response = _mapper.Map(user);
            await HubContext.Clients.User(user.Id.ToString()).ReceiveDisconnectUser(response);
            string groupName = HubData.GetUsersGroupName(user.CompanyId);
            await HubContext.Clients.Group(groupName).ReceiveDisconnectUser(response);
            await AbortUser(user.Id);
        }

        /// <summary>
        /// Password changes go only to the user's own connections, with no group broadcast.
        /// </summary>
        public async Task OnUpdateMyPassword(User user)
        {
            var response = _mapper.Map(user);
            await HubContext.Clients.User(user.Id.ToString()).ReceiveUpdateMyPassword(response);
        }


        /// <summary>
        /// Company events go to that company's group and then to the admin group; the sends are
        /// awaited one after another, so an exception in the first skips the second.
        /// </summary>
        public async Task OnDeleteCompany(Company company)
        {
            var response = _mapper.Map(company);
            string groupName = HubData.GetCompanyGroupName(company.Id);
            await HubContext.Clients.Group(groupName).ReceiveDeleteCompany(response);
            string aurAdminGroup = HubData.GetAuraAdminGroupName();
            await HubContext.Clients.Group(aurAdminGroup).ReceiveDeleteCompany(response);
        }

        public async Task OnUpdateCompany(Company company)
        {
            var response = _mapper.Map(company);
            string groupName = HubData.GetCompanyGroupName(company.Id);
            await HubContext.Clients.Group(groupName).ReceiveUpdateCompany(response);
            string aurAdminGroup = HubData.GetAuraAdminGroupName();
            await HubContext.Clients.Group(aurAdminGroup).ReceiveUpdateCompany(response);
        }

        public async Task OnCreateCompany(Company company)
        {
            var response = _mapper.Map(company);
            string groupName = HubData.GetCompanyGroupName(company.Id);
            await HubContext.Clients.Group(groupName).ReceiveCreateCompany(response);
            string aurAdminGroup = HubData.GetAuraAdminGroupName();
            await HubContext.Clients.Group(aurAdminGroup).ReceiveCreateCompany(response);
        }
    }
}
