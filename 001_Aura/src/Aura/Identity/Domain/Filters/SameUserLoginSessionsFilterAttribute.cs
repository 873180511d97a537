/*
 * Action filter attribute that lets a request through only when all loaded login sessions belong
 * to the caller, or when the caller has the AuraAdmin role. The private filter reads a Guid
 * collection from the named property of the "request" argument and loads those sessions in one
 * repository call. It then compares their user ids with the caller's NameIdentifier claim.
 */
using System.Security.Claims;
using Aura.Identity.Domain.Entities;
using Aura.Identity.Domain.Repositories;
using Aura.Util;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;

namespace Aura.Identity.Domain.Filters;

/// <summary>
/// Allows access if the current user's id is the same as the logins sessions' user ids
/// </summary>
public class SameUserLoginSessionsFilterAttribute : TypeFilterAttribute
{
    public SameUserLoginSessionsFilterAttribute(params string[] args)
        : base(typeof(SameUserLoginSessionsFilterImpl))
    {
        Arguments = new object[] {args};
    }
    
    private class SameUserLoginSessionsFilterImpl : IAsyncActionFilter
    {
        private readonly string _fieldName;
        private readonly ILoginSessionRepository _loginSessionRepository;
        private readonly ICancellationService _cancellationService;
        
        public SameUserLoginSessionsFilterImpl(string[] args, ILoginSessionRepository loginRepository, ICancellationService cancellationService)
        {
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
            
            // Get login session ids from field
            var loginSessionIds = (IEnumerable<Guid>)
                obj
                    .GetType()
                    .GetProperty(_fieldName)
                    .GetValue(obj);

            var loginSessionResult = await _loginSessionRepository.ReadByIdsAsync(loginSessionIds, 
                                                                                  _cancellationService.CancellationToken,
                                                                                  false);
            // An empty result is refused too, so a request whose ids load no session gets 400.
            if (!loginSessionResult.IsOk() || loginSessionResult.Payload == null || !loginSessionResult.Payload.Any())
            {
                context.Result = new BadRequestResult();
                return;
            }

            // Distinct user ids: sessions of users A, A collapse to [A] and pass if A is the
            // caller; sessions of A and B give two ids and are refused even when one of them is
            // the caller.
            var loginSessionUserIds = loginSessionResult.Payload.Select(a => a.UserId).Distinct().ToList();
            var currentUserId = new Guid(context
                                         .HttpContext
                                         .User
                                         .FindFirst(ClaimTypes.NameIdentifier)
                                         .Value);
            
            if (loginSessionUserIds.Count > 1 || !loginSessionUserIds.First().Equals(currentUserId)) 
            {
                context.Result = new BadRequestResult();
                return;
            }

            await next();
        }
    }
}
