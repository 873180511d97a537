/*
 * Reads a sequence of user ids by reflection from the named property of the "request" argument and
 * loads those users in one repository call. It then reduces them to their distinct company ids.
 * Exactly one company must remain, and it must equal the GUID in the caller's "Company" claim. A
 * failed lookup, zero or several companies, or a mismatch sets a 400 result and skips the action.
 */
using global::System;
using global::System.Linq;
using global::System.Security.Claims;
using global::System.Threading.Tasks;
using Aura.Identity.API.Contract.Requests.User;
using Aura.Identity.Domain.Repositories;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using System.Collections.Generic;

namespace Aura.Identity.Domain.Filters
{
/// <summary>
/// All users listed in the named field must share one company and it must be the caller's; unlike
/// the single-user filters, AuraAdmin is not exempt.
/// </summary>
public class SameCompanyIdsFilterAttribute : TypeFilterAttribute
{
	public SameCompanyIdsFilterAttribute(params string[] args) : base(typeof(SameCompanyIdsFilterImpl))
	{
		Arguments = new object[] { args };
	}
    private class SameCompanyIdsFilterImpl : IAsyncActionFilter
    {
        private readonly string _fieldName;

        private readonly IUserRepository _userRepository;


        public SameCompanyIdsFilterImpl(string[] args, IUserRepository userRepository)
        {
            _fieldName = args[0];
            _userRepository = userRepository;
        }

        public async Task OnActionExecutionAsync(ActionExecutingContext context, ActionExecutionDelegate next)
        {
            {
                var request =  context.ActionArguments["request"];
                // The property must be an IEnumerable<Guid>, such as a Guid list or array; any
                // other type throws on this cast.
                var userIds = (IEnumerable<Guid>)request.GetType().GetProperty(_fieldName).GetValue(request, null);
                var userResult = await _userRepository.ReadByIdsAsync(userIds, false);
                if (!(userResult.IsOk() && userResult.Payload != null))
                {
                    context.Result = new BadRequestResult();
                    return;
                }
                var companyIds = userResult.Payload.Select(a => a.CompanyId).Distinct().ToList();
               
                // Example: users in companies A, A and B give [A, B], a count of 2, so 400. An
                // empty user list gives a count of 0, also 400.
                if (companyIds.Count() > 1 || companyIds.Count() == 0)
                {
                    context.Result = new BadRequestResult();
                    return;
                }
                var userCompanyId = companyIds.First();
               
                // A missing "Company" claim throws here.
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
