/*
 * Makes sure that a caller outside the AuraAdmin role asks for statistics only about monolith
 * users of their own company. The filter uses reflection to find the property named by the
 * attribute's first argument on the action argument keyed "request". A request type that lacks
 * that property is refused outright, while a property whose value is null skips the check. A
 * non-null value is parsed as a user id, and the filter loads that user and compares the user's
 * CompanyId with the caller's Company claim. A failed lookup, a missing claim or a mismatch yields
 * 400 Bad Request; otherwise next() runs the action.
 */
using Aura.Printing.Domain.Repositories;
using Aura.Util;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using System;
using System.Security.Claims;
using System.Threading;
using System.Threading.Tasks;

namespace Aura.Printing.Domain.Filters
{
    /// <summary>
    /// Check whether the user belongs to the company of the requestor
    /// Obtain the stat in the <param name="args">0</param> field, check whether this company is the same as the company of request sender
    /// </summary>
    public class SameCompanyUserStatAttribute : TypeFilterAttribute
    {
        public SameCompanyUserStatAttribute(params string[] args) : base(typeof(SameCompanyUserStatAttributeImpl))
        {
            // The one-element object array keeps the string[] intact as a single constructor
            // argument for the implementation.
            Arguments = new object[] { args };
        }

        private sealed class SameCompanyUserStatAttributeImpl : IAsyncActionFilter
        {
            private readonly string _fieldName;
            private readonly IMonolithUserRepository _repository;

            private readonly ICancellationService _cancellationService;

            /// <summary>
            /// The token is read on each access rather than cached, so each repository call
            /// receives the service's current token.
            /// </summary>
            private CancellationToken _cancellationToken {get => _cancellationService.CancellationToken; }

            public SameCompanyUserStatAttributeImpl(string[] args, IMonolithUserRepository repository, ICancellationService cancellationService)
            {
                _fieldName = args[0];
                _repository = repository;
                _cancellationService = cancellationService;
            }

            public async Task OnActionExecutionAsync(ActionExecutingContext context, ActionExecutionDelegate next)
            {
                // Only for not monolith admin!
                if (!context.HttpContext.User.IsInRole("AuraAdmin"))
                {
                    var request = context.ActionArguments["request"];
                    var propInfo = request.GetType().GetProperty(_fieldName);
                    // A request type without the named property is refused, so a misnamed field
                    // fails closed instead of skipping the check.
                    if (propInfo != null)
                    {
                        var val = propInfo.GetValue(request);
                        // A property that exists but holds null, such as an optional user id left
                        // empty, means no user is targeted, and the action runs without a check.
                        if (val != null)
                        {
                            // The ToString round trip accepts either a Guid property or a string
                            // holding a Guid.
                            var monolithUserId = new Guid(val.ToString());
                            var userResult = await _repository.ReadByIdAsync(monolithUserId, _cancellationToken, false);
                            if (!userResult.IsOk() || userResult.Payload == null)
                            {
                                context.Result = new BadRequestResult();
                                return;
                            }

                            var companyId = userResult.Payload.CompanyId;
                            var company = context.HttpContext.User.FindFirst("Company");
                            if (company == null)
                            {
                                context.Result = new BadRequestResult();
                                return;
                            }

                            var requestingCompanyId =
                                new Guid(
                                    company.Value);
                            // The user's company must equal the caller's company exactly; anything
                            // else ends in 400.
                            if (companyId != requestingCompanyId)
                            {
                                context.Result = new BadRequestResult();
                                return;
                            }
                        }
                    }
                    else
                    {
                        context.Result = new BadRequestResult();
                        return;
                    }
                }
                // Reached by admins, by requests with a null user id and by matching users.
                await next();
            }
        }
    }
}
