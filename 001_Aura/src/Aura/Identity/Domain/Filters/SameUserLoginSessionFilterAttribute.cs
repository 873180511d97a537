/*
 * Action filter attribute that lets a request through only when the login session it names belongs
 * to the caller, or when the caller is in the AuraAdmin role. A private filter created through
 * dependency injection reads the session id from a property of the action's "request" argument. It
 * then loads the session through the login session repository and compares the session's user id
 * with the caller's NameIdentifier claim, answering 400 on any mismatch or failed read.
 */
using System.Security.Claims;
using Aura.Identity.Domain.Entities;
using Aura.Identity.Domain.Repositories;
using Aura.Util;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;

namespace Aura.Identity.Domain.Filters;

/// <summary>
/// Allows access if the current user's id is the same as the login session's user id
/// </summary>
public class SameUserLoginSessionFilterAttribute : TypeFilterAttribute
{
    public SameUserLoginSessionFilterAttribute(params string[] args)
        : base(typeof(SameUserLoginSessionFilterImpl))
    {
        // The whole string array is wrapped as one constructor argument, matching the filter's
        // string[] parameter.
        Arguments = new object[] {args};
    }
    
    private class SameUserLoginSessionFilterImpl : IAsyncActionFilter
    {
        private readonly string _fieldName;
        private readonly ILoginSessionRepository _loginSessionRepository;
        private readonly ICancellationService _cancellationService;
        
        public SameUserLoginSessionFilterImpl(string[] args, ILoginSessionRepository loginRepository, ICancellationService cancellationService)
        {
            // The first argument names the request property that holds the session id; an
            // attribute given no arguments throws here.
            _fieldName = args[0];
            _loginSessionRepository = loginRepository;
            _cancellationService = cancellationService;
        }

        public async Task OnActionExecutionAsync(ActionExecutingContext context, ActionExecutionDelegate next)
        {
            // Allow aura admins to access data from any user
            if (context.HttpContext.User.IsInRole("AuraAdmin"))
            {
                await next();
                return;
            }
            
            // Get object
            var obj = context.ActionArguments["request"];
            // With a null request the filter returns without calling next or setting a result, so
            // the action does not run.
            if (obj == null) 
            {
                return;
            }
            
            // Get login session id from field
            var loginSessionId = new Guid(
                obj
                    .GetType()
                    .GetProperty(_fieldName)
                    .GetValue(obj, null)
                    .ToString());

            var loginSessionResult = await _loginSessionRepository.ReadByIdAsync(loginSessionId, 
                                                                                 _cancellationService.CancellationToken,
                                                                                 false);
            if (!loginSessionResult.IsOk() || loginSessionResult.Payload == null)
            {
                context.Result = new BadRequestResult();
                return;
            }

            var loginSessionUserId = loginSessionResult.Payload.UserId;
            // The caller must carry a NameIdentifier claim whose value parses as a Guid.
            var currentUserId = new Guid(context
                                         .HttpContext
                                         .User
                                         .FindFirst(ClaimTypes.NameIdentifier)
                                         .Value);
            
            if (loginSessionUserId != currentUserId) 
            {
                context.Result = new BadRequestResult();
                return;
            }

            await next();
        }
    }
}
