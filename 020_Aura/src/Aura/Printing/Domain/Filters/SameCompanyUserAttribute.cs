/*
 * Keeps a caller outside the AuraAdmin role from acting on a monolith user of another company. The
 * filter reads, through reflection, the property named by the attribute's first argument on the
 * action argument keyed "request", converts its value to a Guid and loads that user from the
 * monolith user repository. It compares the user's CompanyId with the caller's Company claim. A
 * failed lookup, a missing claim or a mismatch yields 400 Bad Request. A null request skips the
 * check, and every passing case continues through next().
 */
using Aura.Printing.Domain.Repositories;
using Aura.Util;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using System;
using System.Security.Claims;
using System.Threading.Tasks;

namespace Aura.Printing.Domain.Filters
{
    /// <summary>
    /// Check whether the monolith user belongs to the company of the requestor
    /// Obtain the user from the property <param name="args">0</param> of type Guid, check whether this company is the same as the company id in Monolith
    /// </summary>
    public class SameCompanyUserAttribute : TypeFilterAttribute
    {
        public SameCompanyUserAttribute(params string[] args) : base(typeof(SameCompanyUserAttributeImpl))
        {
            // Wrapped so the full string[] becomes the single string[] argument of the
            // implementation's constructor.
            Arguments = new object[] { args };
        }

        private sealed class SameCompanyUserAttributeImpl : IAsyncActionFilter
        {
            private readonly string _fieldName;
            private readonly IMonolithUserRepository _monolithUserRepository;

            private readonly ICancellationService _cancellationService;

            public SameCompanyUserAttributeImpl(string[] args, IMonolithUserRepository monolithUserRepository, ICancellationService cancellationService)
            {
                _fieldName = args[0];
                _monolithUserRepository = monolithUserRepository;
                _cancellationService = cancellationService;
            }

            public async Task OnActionExecutionAsync(ActionExecutingContext context, ActionExecutionDelegate next)
            {
                // Only for not monolith admin!
                if (!context.HttpContext.User.IsInRole("AuraAdmin"))
                {
                    var val = context.ActionArguments["request"];
                    // A null request skips the check, and the action runs unchecked.
                    if (val != null)
                    {
                        // The value passes through its string form, so the property may be a Guid
                        // or a string holding one.
                        var persistentId = new Guid(val.GetType().GetProperty(_fieldName).GetValue(val).ToString());
                        var result = await _monolithUserRepository.ReadByIdAsync(persistentId, _cancellationService.CancellationToken, false);
                        // The request is refused when the read is unsuccessful or finds no user.
                        if (!result.IsOk() || result.Payload == null)
                        {
                            context.Result = new BadRequestResult();
                            return;
                        }

                        var companyId = result.Payload.CompanyId;
                        // The Company claim of the authenticated caller supplies the company to
                        // compare against; a caller without one is refused.
                        var company = context.HttpContext.User.FindFirst("Company");
                        if (company == null)
                        {
                            context.Result = new BadRequestResult();
                            return;
                        }

                        var requestingCompanyId =
                            new Guid(
                                company.Value);
                        // Only a user whose CompanyId equals the caller's company lets the request
                        // through.
                        if (companyId != requestingCompanyId)
                        {
                            context.Result = new BadRequestResult();
                            return;
                        }
                    }
                }
                // The action runs only when no result has been set above.
                await next();
            }
        }
    }
}
