/*
 * Extension methods that read the caller's company id and user id from SignalR connection claims
 * and parse each one into a Guid.
 */
using System.Security.Claims;
using Microsoft.AspNetCore.SignalR;

namespace Aura.Monolith.Infrastructure.Hub;

public static class HubContextExt
{
    public static Guid AuthCompanyId(this HubCallerContext context)
    {
        // A missing user and a missing claim both end in the same NullReferenceException.
        if (context.User?.FindFirst("Company") is not { } companyClaim)
        {
            throw new NullReferenceException("Company claim doesn't exist in HubCallerContext");
        }

        // The Guid constructor throws a FormatException if the claim value is not in a Guid
        // format.
        return new Guid(companyClaim.Value);
    }

    public static Guid AuthUserId(this HubCallerContext context)
    {
        if (context.User?.FindFirst(ClaimTypes.NameIdentifier) is not { } userClaim)
        {
            throw new NullReferenceException("User claim doesn't exist in HubCallerContext");
        }

        return new Guid(userClaim.Value);
    }
}
