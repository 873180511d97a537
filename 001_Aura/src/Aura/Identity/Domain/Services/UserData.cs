/*
 * Declares immutable records that carry the inputs for user operations: creating or deleting a
 * user within a company, resetting a forgotten password with a code, changing a password, and
 * changing an email.
 */
using System;
using System.Collections.Generic;
using System.Security.Claims;
using Aura.Identity.Domain.Entities;

namespace Aura.Identity.Domain.Services;

/// <summary>
/// RoleLevel is 1 when a caller omits it.
/// </summary>
public record CreateUserData(
    string Email,
    string Password,
    IEnumerable<string> UserRoles,
    string FirstName,
    string SecondName,
    Company Company,
    int RoleLevel = 1);

public record DeleteUserData(Guid UserId, Company Company);

public record UpdateForgotPasswordData(User User,string Code);

public record UpdateForgotPasswordNewData(string Email, string NewPassword, string Code);

public record UpdatePasswordData(User User,
    string NewPassword,
    string CurrentPassword,
    Guid? LoginSessionId,
    Aura.Identity.API.Contract.Requests.User.ActionCaller ActionCaller);

public record UpdateEmailData(string NewEmail,
    User User,
    Aura.Identity.API.Contract.Requests.User.ActionCaller ActionCaller);
