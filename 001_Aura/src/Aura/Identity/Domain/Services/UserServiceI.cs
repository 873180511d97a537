/*
 * Runs the user lifecycle: create, delete, profile and email edits, password changes, the
 * forgot-password flow, role grants, and handing billing ownership from one user to another. Each
 * method first writes through a repository. Only when the result is Ok with a non-null payload
 * does it notify others: it raises bus events (called without awaiting), pushes hub notifications
 * and sends emails. The reset flow has a set order: UpdateForgotPasswordAsync stores a code,
 * UpdateForgotPasswordCheckCodeAsync validates it, and UpdateForgotPasswordNewAsync clears it and
 * sets the new password. Every bus call takes the token from the shared cancellation service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Aura.Identity.API.Contract.Requests.User;
using Aura.Identity.Domain.Entities;
using Aura.Identity.Domain.Hub;
using Aura.Identity.Domain.Repositories;
using Aura.Identity.Domain.Services.Entities;
using Aura.Identity.Infrastructure.Services;
using Aura.Util;

namespace Aura.Identity.Domain.Services
{
    public class UserServiceI : IUserServiceI
    {
        private readonly IUserRepository _userRepository;
        private readonly IIdentityHubService _hubService;
        private readonly IIdentityBusService _identityBusService;
        private readonly IIdentityEmailer _emailer;
        private readonly ICancellationService _cancellationService;
        private readonly IRoleRepository _roleRepository;
        private readonly ILoginSessionRepository _loginSessionRepository;

        /// <summary>
        /// Reads the service's token on every access, so each bus call gets whatever token is
        /// current at that moment.
        /// </summary>
        private CancellationToken CancellationToken => _cancellationService.CancellationToken;


        public UserServiceI(IUserRepository userRepository, IIdentityHubService hubService,
            IIdentityBusService identityBusService,
            IIdentityEmailer emailer, ICancellationService cancellationService, 
            IRoleRepository roleRepository, ILoginSessionRepository loginSessionRepository)
        {
            _userRepository = userRepository;
            _hubService = hubService;
            _identityBusService = identityBusService;
            _emailer = emailer;
            _cancellationService = cancellationService;
            _roleRepository = roleRepository;
            _loginSessionRepository = loginSessionRepository;
        }

        public async Task<RequestResult<User>> CreateAsync(CreateUserData data)
        {
            var user = await _userRepository.ReadByEmailAsync(data.Email);
            // A lookup that is Ok and finds a user means the email is taken. A lookup that is not
            // Ok is passed back unchanged. Only Ok with a null payload lets creation go ahead.
            if (user.Status == DbRequestStatus.Ok && user.Payload != null)
                return new RequestResult<User>(DbRequestStatus.BadParameters, null, Identity_Errors.HasSameEmailUser);
            if (user.Status != DbRequestStatus.Ok)
                return user;
            
            var result = await _userRepository.CreateAsync(data.Email, data.Password, data.Company.Id, data.UserRoles,
                data.FirstName, data.SecondName, data.RoleLevel);

            // Notifications and the welcome email happen only after the row exists. If creation
            // fails, the result is returned and nothing is sent.
            if (result.IsOk() && result.Payload != null)
            {
                _identityBusService.OnCreateUserAsync(result.Payload, CancellationToken);
                _hubService.OnAddUser(result.Payload);
                var fullName = GetFullName(result.Payload);
                // The sign-up email carries the password from the request, the computed full name
                // and the company name.
                var signUpData = new UserSignUpData(result.Payload.UserName, data.Password, fullName, 
                    data.Company.Name);
                _emailer.UserSignUp(signUpData, result.Payload.Email);
            }

            return result;
        }

        public async Task<RequestResult<User>> DeleteAsync(DeleteUserData data)
        {
            // Loads the company's admins so that deleting the company's only admin can be refused.
            var companyUsers = await _userRepository.ReadAdmins(data.Company.Id);
            if (!companyUsers.IsOk() || companyUsers.Payload == null)
            {
                return new RequestResult<User>(DbRequestStatus.Error, null);
            }

            // For example, admins {A} and deleting A returns Error. Admins {A} and deleting some
            // other user B goes ahead.
            if (companyUsers.Payload.Count() == 1 && companyUsers.Payload.First().Id == data.UserId)
            {
                return new RequestResult<User>(DbRequestStatus.Error, null);
            }
            
            // Picks the first admin who is not the deleted user and passes that id to the bus
            // event. For example, admins {A, B} and deleting A gives B.
            var newUserId = companyUsers.Payload.Select(a => a.Id).Except(new List<Guid> { data.UserId }).First();
            
            var result = await _userRepository.DeleteAsync(data.UserId);
            if (!result.IsOk() || result.Payload == null)
            {
                return result;
            }

            _identityBusService.OnDeleteUserAsync(result.Payload, newUserId, CancellationToken);
            // The hub force-disconnects the user before announcing the deletion.
            _hubService.OnUserForceDisconnect(result.Payload);
            _hubService.OnDeleteUser(result.Payload);

            var deleteData = new UserDeleteData(GetFullName(result.Payload), data.Company.Name);
            _emailer.UserDelete(deleteData, result.Payload.Email);
            return result;
        }
        
        public async Task<RequestResult<User>> UpdateForgotPasswordAsync(UpdateForgotPasswordData data)
        {
            // Live connections are dropped through both the hub and the bus before the reset state
            // is written.
            _hubService.OnUserForceDisconnect(data.User);
            _identityBusService.DisconnectUserAsync(data.User.Id, _cancellationService.CancellationToken);
            
            data.User.ForgotPasswordCode = data.Code;
            data.User.ForgotPasswordAskTime = DateTime.UtcNow;
            data.User.ForgotPasswordAttemptCount = 0;
            // Saves straight through the repository rather than through UpdateAsync, so no
            // user-updated bus event is raised here.
            var result = await _userRepository.UpdateAsync(data.User);

            if (!result.IsOk() || result.Payload == null)
            {
                return result;
            }
            // The reset email goes out only after the code, the timestamp and the zeroed attempt
            // counter are saved.
            var passwordData = new UserForgotPasswordData(GetFullName(data.User), data.Code);
          
            _emailer.UserForgotPassword(passwordData, result.Payload.Email);
            return result;
        }

        public virtual async Task<RequestResult<User>> UpdateForgotPasswordNewAsync(UpdateForgotPasswordNewData data)
        {
            var user = await _userRepository.ReadByEmailAsync(data.Email);
            if (!user.IsOk() || user.Payload == null || !string.Equals(user.Payload.ForgotPasswordCode, data.Code))
            {
                // An unknown email and a wrong code give the same answer: status Ok, a null
                // payload and the WrongLoginOrCode error. Callers must check the payload or the
                // error, not the status.
                return new RequestResult<User>(DbRequestStatus.Ok, null, Identity_Errors.WrongLoginOrCode);
            }

            // After clearing, the old code no longer matches.
            user.Payload.ForgotPasswordCode = "";
            user.Payload.ForgotPasswordAttemptCount = 0;
            // This stores DateTime.MinValue, not null. Any later code check therefore reports
            // TimeExpired.
            user.Payload.ForgotPasswordAskTime = default(DateTime);
            
            // Goes through UpdateAsync, so the bus sees the cleared reset state before the
            // password changes.
            var updateResult = await UpdateAsync(user.Payload);
            if (!updateResult.IsOk() || updateResult.Payload == null)
            {
                return updateResult;
            }

            var updateUserResult = await _userRepository.UpdatePasswordAsync(user.Payload, data.NewPassword);
            if (!updateUserResult.IsOk())
            {
                // If the password write fails, the method returns Ok with a null payload and no
                // error, and the reset state stays cleared.
                return new RequestResult<User>(DbRequestStatus.Ok, null, null);
            }

            return updateResult;
        }

        public async Task<RequestResult> UpdateForgotPasswordCheckCodeAsync(UpdateForgotPasswordCheckCode data)
        {
            // For example, a code asked at 10:00 with a 15-minute limit, checked at 10:20: the
            // cutoff is 10:05 and 10:00 is earlier, so the code has expired. A null ask time
            // compares false and passes.
            if (data.User.ForgotPasswordAskTime < DateTime.UtcNow - new TimeSpan(0, data.ExpirationMinutes, 0))
            {
                return new RequestResult(DbRequestStatus.Error, Identity_Errors.TimeExpired);
            }

            // The counter is raised and saved before the code is compared, so every check, right
            // or wrong, uses up an attempt. A null counter stays null after the increment.
            data.User.ForgotPasswordAttemptCount++;
            var result = await _userRepository.UpdateAsync(data.User);
            if (!result.IsOk() || result.Payload == null)
            {
                return new RequestResult(DbRequestStatus.Error, null);
            }

            // With MaxAttempt 3, the fourth check fails even with the correct code.
            if (data.User.ForgotPasswordAttemptCount > data.MaxAttempt)
            {
                return new RequestResult(DbRequestStatus.Error, Identity_Errors.TooManyAttempts);
            }

            if (!string.Equals(data.User.ForgotPasswordCode, data.Code))
            {
                return new RequestResult(DbRequestStatus.Error, Identity_Errors.WrongLoginOrCode);
            }

            return new RequestResult(DbRequestStatus.Ok, null);
        }

        public async Task<RequestResult> UpdatePasswordAsync(UpdatePasswordData data)
        {
            RequestResult? result = null;
            // A client must supply the current password, which ChangePasswordAsync checks. An
            // admin sets the new password without one.
            if (data.ActionCaller == ActionCaller.Client)
            {
                result = await _userRepository.ChangePasswordAsync(data.User, data.NewPassword, data.CurrentPassword);
            }
            else if (data.ActionCaller == ActionCaller.Admin)
            {
                result = await _userRepository.UpdatePasswordAsync(data.User, data.NewPassword);
            }

            if (!result!.IsOk())
            {
                return result;
            }

            // Runs only after the password has been stored. If reading the sessions fails, the
            // method returns Error even though the change is already saved.
            var loginSessions = await _loginSessionRepository.ReadByUserIdAsync(data.User.Id, CancellationToken);
            if (!loginSessions.IsOk() || loginSessions.Payload == null)
            {
                return new RequestResult(DbRequestStatus.Error);
            }

            return result;
        }

        public virtual async Task<RequestResult<User>> UpdateEmailAsync(UpdateEmailData data)
        {
            var existingUser = await _userRepository.ReadByEmailAsync(data.NewEmail);
            // A taken email returns Ok with HasSameEmailUser. A failed lookup returns Ok with a
            // null payload and no error.
            if (existingUser.Status == DbRequestStatus.Ok && existingUser.Payload != null)
            {
                return new RequestResult<User>(DbRequestStatus.Ok, null, Identity_Errors.HasSameEmailUser);
            }
            if (existingUser.Status != DbRequestStatus.Ok)
            {
                return new RequestResult<User>(DbRequestStatus.Ok, null);
            }
            // The login name is kept equal to the email, so both are changed together.
            data.User.UserName = data.NewEmail;
            data.User.Email = data.NewEmail;

            var result = await UpdateAsync(data.User);

            if (!result.IsOk() || result.Payload == null)
            {
                return result;
            }

            _hubService.OnUpdateUserEmail(data.User);
            // Only a change made by an admin force-disconnects the user. A user changing their own
            // email stays connected.
            if (data.ActionCaller == ActionCaller.Admin)
            {
                _hubService.OnUserForceDisconnect(data.User);
            }

            return result;
        }

        public virtual async Task<RequestResult<User>> UpdateInfoAsync(UpdateInfoData data)
        {
            // All three fields are overwritten as given, nulls included.
            data.User.FirstName = data.NewFirstName;
            data.User.SecondName = data.NewSecondName;
            data.User.PhoneNumber = data.NewPhone;
            
            var result = await UpdateAsync(data.User);

            if (!result.IsOk() || result.Payload == null)
            {
                return result;
            }

            _hubService.OnUpdateUserInfo(result.Payload);
            return result;
        }

        /// <summary>
        /// Shared save path for the email, info and reset-completion updates. It raises the
        /// user-updated bus event only after a successful save.
        /// </summary>
        public virtual async Task<RequestResult<User>> UpdateAsync(User user)
        {
            var result = await _userRepository.UpdateAsync(user);

            if (!result.IsOk() || result.Payload == null)
            {
                return result;
            }
            
            _identityBusService.OnUpdateUserAsync(result.Payload, CancellationToken);
            return result;
        }

        public async Task<RequestResult<User>> AddRoleAsync(AddRoleData data)
        {
            var result = await _userRepository.AddRoleAsync(data.User, data.Role.Id);
            if (!result.IsOk() || result.Payload == null)
            {
                return result;
            }

            // The bus receives the role's name, while the hub receives the role's id.
            _identityBusService.OnUserRoleAddedAsync(result.Payload, data.Role.Name, CancellationToken);
            _hubService.OnAddUserRole(data.User, data.Role.Id);
            return result;
        }
        
        public async Task<RequestResult<User>> DeleteRoleAsync(DeleteRoleData data)
        {
            // Same last-admin guard as DeleteAsync: removing the admin role from the company's
            // only admin returns Error.
            if (data.Role.IsAdmin)
            {
                var companyUsers = await _userRepository.ReadAdmins(data.User.CompanyId);
                if (!companyUsers.IsOk() || companyUsers.Payload == null)
                {
                    return new RequestResult<User>(DbRequestStatus.Error, null);
                }

                if (companyUsers.Payload.Count() == 1 && companyUsers.Payload.First().Id == data.User.Id)
                {
                    return new RequestResult<User>(DbRequestStatus.Error, null);
                }
            }

            if (data.Role.IsBillingAccountAdmin)
            {
                // Reads the user's loaded UserRoles and each Role's flag. A holder of the
                // billing-owner role cannot lose the billing-admin role.
                var billingAccountOwner = data.User.UserRoles.FirstOrDefault(a => a.Role.IsBillingAccountOwner);
                if (billingAccountOwner != null)
                {
                    return new RequestResult<User>(DbRequestStatus.Error, null, "Can't remove billing account admin role from billing account owner");
                }
            }
            
            var result = await _userRepository.DeleteRoleAsync(data.User, data.Role.Id);
            if (!result.IsOk() || result.Payload == null)
            {
                return result;
            }

            _identityBusService.OnUserRoleRemovedAsync(result.Payload, data.Role.Name, CancellationToken);
            _hubService.OnDeleteUserRole(data.User, data.Role.Id);
            return result;
        }

        /// <summary>
        /// Falls back to UserName when there is no first name. String concatenation turns a null
        /// second name into an empty string, so "Ann" with no second name gives "Ann " with a
        /// trailing space.
        /// </summary>
        public static string GetFullName(User user)
        {
            if (user.FirstName == null)
            {
                return user.UserName;
            }
            
            return user.FirstName + " " + user.SecondName;
        }

        public async Task<RequestResult> ChangeBillingAccountOwner(User from, User to)
        {
            var billingOwnerRole = (await _roleRepository.GetBillingAccountOwnerRoleAsync()).Payload;
            var billingAdminRole = (await _roleRepository.GetBillingAccountAdminRoleAsync()).Payload;

            var fromRole = from.UserRoles;
            var toRoles = to.UserRoles;
            // The current owner must hold the owner role, and the new owner must already hold the
            // billing-admin role.
            if (fromRole.FirstOrDefault(a => a.RoleId == billingOwnerRole.Id) == null)
            {
                return new RequestResult(DbRequestStatus.Error, "Transferor has no billing account owner role!");
            }
            if (toRoles.FirstOrDefault(a => a.RoleId == billingAdminRole.Id) == null)
            {
                return new RequestResult(DbRequestStatus.Error, "Transferee has no billing account admin role!");
            }

            // Adding before removing means that, between the two calls, both users hold the owner
            // role rather than neither.
            await AddRoleAsync(new (to, billingOwnerRole));
            await DeleteRoleAsync(new(from, billingOwnerRole));

            return new RequestResult(DbRequestStatus.Ok);

        }

    }
}
