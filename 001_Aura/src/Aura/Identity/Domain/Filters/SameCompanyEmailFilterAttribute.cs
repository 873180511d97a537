/*
 * Reads an e-mail by reflection from the named property of the "request" argument, loads the user
 * with it and compares that user's company id with the GUID in the caller's "Company" claim. The
 * AuraAdmin role check runs first, so admins skip both the reflection and the repository call. A
 * failed lookup or a mismatch sets a 400 result and returns without calling next.
 */
using global::System;
using global::System.Linq;
using global::System.Security.Claims;
using global::System.Threading.Tasks;
using Aura.Identity.API.Contract.Requests.User;
using Aura.Identity.Domain.Repositories;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;

namespace Aura.Identity.Domain.Filters
{
/// <summary>
/// Unless the caller is AuraAdmin, allows the action only when the user with the e-mail in the
/// named request field belongs to the caller's company.
/// </summary>
public class SameCompanyEmailFilterAttribute : TypeFilterAttribute
{
	public SameCompanyEmailFilterAttribute(params string[] args) : base(typeof(SameCompanyEmailFilterImpl))
	{
		Arguments = new object[] { args };
	}
    private class SameCompanyEmailFilterImpl : IAsyncActionFilter
    {
        private readonly string _fieldName;

        private readonly IUserRepository _userRepository;


        public SameCompanyEmailFilterImpl(string[] args, IUserRepository userRepository)
        {
            // Only the first attribute argument is used, as the request property name. An empty
            // argument list throws here.
            _fieldName = args[0];
            _userRepository = userRepository;
        }

        public async Task OnActionExecutionAsync(ActionExecutingContext context, ActionExecutionDelegate next)
        {
            if (!context.HttpContext.User.IsInRole("AuraAdmin"))
            {
                var request =  context.ActionArguments["request"];
                var email = request.GetType().GetProperty(_fieldName).GetValue(request, null).ToString();
                var userResult = await _userRepository.ReadByEmailAsync(email);
                if (!(userResult.IsOk() && userResult.Payload != null))
                {
                    context.Result = new BadRequestResult();
                    return;
                }
                var userCompanyId = userResult.Payload.CompanyId;
                // The "Company" claim must be present and hold a GUID, otherwise this line throws.
                var prequestCompanyId =  new Guid(context.HttpContext.User.FindFirst("Company").Value);
                if (userCompanyId != prequestCompanyId)
                {
                    // A user from another company gets the same 400 as an unknown e-mail.
                    context.Result = new BadRequestResult();
                    return;
                }
            }

            await next.Invoke();
        }

    }
}
}
