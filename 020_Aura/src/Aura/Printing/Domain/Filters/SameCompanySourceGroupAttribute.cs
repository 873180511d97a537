/*
 * Lets a caller outside the AuraAdmin role reach an action only when the single source group it
 * names belongs to the caller's company. The filter uses reflection to read the property named by
 * the attribute's first argument from the action argument keyed "request", and it parses that
 * value as a Guid. It loads the group by that id and compares the group's CompanyId with the
 * caller's Company claim. A failed read, a missing claim or a company mismatch short-circuits with
 * 400 Bad Request; otherwise next() runs the action.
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
    /// Check whether the source group belongs to the company of the requestor
    /// Obtain the source group from the property <param name="args">0</param> of type Guid, check whether this company is the same as the company id in Monolith
    /// </summary>
    public class SameCompanySourceGroupAttribute : TypeFilterAttribute
    {
        public SameCompanySourceGroupAttribute(params string[] args) : base(typeof(SameCompanySourceGroupAttributeImpl))
        {
            // The one-element object array hands the whole string[] to the implementation's
            // constructor instead of one argument per name.
            Arguments = new object[] { args };
        }

        private sealed class SameCompanySourceGroupAttributeImpl : IAsyncActionFilter
        {
            private readonly string _fieldName;
            private readonly ISourceGroupRepository _repository;

            private readonly ICancellationService _cancellationService;

            public SameCompanySourceGroupAttributeImpl(string[] args, ISourceGroupRepository repository, ICancellationService cancellationService)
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
                    var val = context.ActionArguments["request"];
                    // The named property may hold a Guid or its text; the ToString round trip
                    // turns either into the id used for the lookup.
                    var sourceGroupId = new Guid(val.GetType().GetProperty(_fieldName).GetValue(val).ToString());
                    var sourceGroupResult = await _repository.ReadByIdAsync(sourceGroupId, _cancellationService.CancellationToken, false);
                    // An unsuccessful result and a missing group are handled alike: both refuse
                    // the request.
                    if (!sourceGroupResult.IsOk() || sourceGroupResult.Payload == null)
                    {
                        context.Result = new BadRequestResult();
                        return;
                    }

                    var companyId = sourceGroupResult.Payload.CompanyId;
                    // The caller's company comes only from the Company claim; without it no
                    // comparison is possible, so the request is refused.
                    var company = context.HttpContext.User.FindFirst("Company");
                    if (company == null)
                    {
                        context.Result = new BadRequestResult();
                        return;
                    }

                    var requestingCompanyId =
                        new Guid(
                            company.Value);
                    // Only an exact company match lets the request through.
                    if (companyId != requestingCompanyId)
                    {
                        context.Result = new BadRequestResult();
                        return;
                    }
                }

                // Admins, and callers whose group matched, continue to the action.
                await next();
            }
        }
    }
}
