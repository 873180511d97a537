/*
 * Extension methods that read the caller's company id and user id as Guids from the authenticated
 * user's claims, for controller actions to call while a request is in flight.
 */
using System.Security.Claims;
using Microsoft.AspNetCore.Mvc;

namespace Aura.Monolith.API.Controllers;

public static class AuthIdsExt
{
    public static Guid GetAuthCompanyId(this ControllerBase ctrl)
    {
        var companyClaim = ctrl.HttpContext.User.FindFirst("Company");
        if (companyClaim == null)
        {
            throw new NullReferenceException("Company claim doesn't exist in HttpContext");
        }
        // new Guid throws a FormatException if the claim value is not a well-formed Guid string,
        // and GetAuthUserId below does the same.
        return new Guid(companyClaim.Value);
    }

    public static Guid GetAuthUserId(this ControllerBase ctrl)
    {
        var userClaim = ctrl.HttpContext.User.FindFirst(ClaimTypes.NameIdentifier);
        if (userClaim == null)
        {
            throw new NullReferenceException("User claim doesn't exist in HttpContext");
        }
        return new Guid(userClaim.Value);
    }
}
