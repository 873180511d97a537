/*
 * Lets an action run only when the caller's role claims allow work on the role whose id is in a
 * named property of the "request" argument. TypeFilterAttribute builds the private filter through
 * dependency injection and passes it the attribute's strings and the role repository. The filter
 * reads the id by reflection, loads the role and asks CanOperate. A null answer or a failed lookup
 * gives 400, false gives 403, and true calls next.
 */
using global::System.Linq;
using global::System.Security.Claims;
using global::System.Threading.Tasks;
using Aura.Identity.API.Contract.Requests.User;
using Aura.Identity.Domain.Repositories;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using System;

namespace Aura.Identity.Domain.Filters
{
public class RoleOperationPossibleAttribute : TypeFilterAttribute
{
	public RoleOperationPossibleAttribute(params string[] args) : base(typeof(RoleOperationPossibleFilterImplementation))
	{
		// Wrapping args in a one-element array binds the whole array to the filter's string[]
		// parameter instead of spreading its strings over separate parameters.
		Arguments = new object[] { args };
	}
    private class RoleOperationPossibleFilterImplementation : IAsyncActionFilter
    {
        private readonly string _fieldName;

        private readonly IRoleRepository _roleRepository;


        public RoleOperationPossibleFilterImplementation(string[] args, IRoleRepository roleRepository)
        {
            _fieldName = args[0];
            _roleRepository = roleRepository;
        }

        public async Task OnActionExecutionAsync(ActionExecutingContext context, ActionExecutionDelegate next)
        {
            var request =  context.ActionArguments["request"];
            // The value is turned into text and parsed as a Guid, so a missing property, a null
            // value or non-GUID text throws before any lookup.
            var roleId = request.GetType().GetProperty(_fieldName).GetValue(request, null).ToString();
            var roleResult = await _roleRepository.ReadByIdAsync(new Guid(roleId));
            if (!(roleResult.IsOk() && roleResult.Payload != null))
            {
                context.Result = new BadRequestResult();
                return;
            }
            var operationRole = roleResult.Payload.Name;
            var userRoles = context.HttpContext.User.Claims
            .Where(a => a.Type == ClaimTypes.Role)
            .Select(a => a.Value).ToArray();

            var result = CanOperate(operationRole, userRoles);
            if (result == null)
            {
                context.Result = new BadRequestResult();
                return;
            }
            else if(result.Value == false)
            {
                context.Result = new ForbidResult();
                return;
            }

            await next.Invoke();
        }

        /// <summary>
        /// The first match wins. "BillingAccountOwner" yields null even for AuraAdmin, because its
        /// check comes first. Role "CompanyAdmin" with caller roles ["BillingAccountAdmin"] yields
        /// false.
        /// </summary>
        private bool? CanOperate (string role, string[] userRoles)
        {
            // some user (without any role) can't do any operation
            if (role == "BillingAccountOwner") return null;
            // torverex admin can do any operation
            if (userRoles.FirstOrDefault(a => a == "AuraAdmin") != null) return true;
            // if operation is welcome user & user is company adin then true other wise false
            if (role == "CompanyAdmin") return userRoles.FirstOrDefault(a => a == "CompanyAdmin") != null;
            // if operation is revoke company admin & user is billing account admin then true
            if (role == "BillingAccountAdmin") return userRoles.FirstOrDefault(a => a == "BillingAccountAdmin") != null;
            // if user is trying revoke user then user must be company adun
            if (role == "User") return userRoles.FirstOrDefault(a => a == "CompanyAdmin") != null;
            // Role names not listed above give null, which the caller turns into 400.
            return null;
        }
        
    }
}
}
