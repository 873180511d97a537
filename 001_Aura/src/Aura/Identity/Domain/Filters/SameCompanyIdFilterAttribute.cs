/*
 * Limits an action to users of the caller's own company. Unless the caller has AuraAdmin, the Guid
 * in the named property of the "request" argument is loaded as a user, and that user's company id
 * must equal the Guid in the caller's "Company" claim. A failed lookup or another company sets a
 * 400 result and skips the action; otherwise next runs.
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
public class SameCompanyIdFilterAttribute : TypeFilterAttribute
{
	public SameCompanyIdFilterAttribute(params string[] args) : base(typeof(SameCompanyIdFilterImpl))
	{
		Arguments = new object[] { args };
	}
    private class SameCompanyIdFilterImpl : IAsyncActionFilter
    {
        private readonly string _fieldName;

        private readonly IUserRepository _userRepository;


        public SameCompanyIdFilterImpl(string[] args, IUserRepository userRepository)
        {
            _fieldName = args[0];
            _userRepository = userRepository;
        }

        public async Task OnActionExecutionAsync(ActionExecutingContext context, ActionExecutionDelegate next)
        {
            if (!context.HttpContext.User.IsInRole("AuraAdmin"))
            {
                var request =  context.ActionArguments["request"];
                // The property value is turned into text before parsing, so either a Guid or GUID
                // text works. Null or non-GUID text throws.
                var userId = new Guid(request.GetType().GetProperty(_fieldName).GetValue(request, null).ToString());
                var userResult = await _userRepository.ReadByIdAsync(userId, false);
                if (!(userResult.IsOk() && userResult.Payload != null))
                {
                    context.Result = new BadRequestResult();
                    return;
                }
                var userCompanyId = userResult.Payload.CompanyId;
                // A missing "Company" claim throws here rather than giving 400.
                var prequestCompanyId =  new Guid(context.HttpContext.User.FindFirst("Company").Value);
                if (userCompanyId != prequestCompanyId)
                {
                    context.Result = new BadRequestResult();
                    return;
                }
            }

            await next.Invoke();
        }
    }
}
}
