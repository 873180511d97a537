/*
 * Limits an action so that a caller outside the AuraAdmin role can only address a single source
 * owned by their company. Through reflection, the filter reads the property named by the
 * attribute's first argument on the action argument keyed "request" and converts its value to a
 * Guid through its string form. It then loads that source and compares its CompanyId with the
 * caller's Company claim. A failed read, a missing claim or a different company sets a 400 Bad
 * Request result; otherwise the action runs through next().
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
    /// Check whether the source belongs to the company of the requestor
    /// Obtain the source from the property <param name="args">0</param> of type Guid, check whether this company is the same as the company id in Monolith
    /// </summary>
    public class SameCompanySourceAttribute : TypeFilterAttribute
    {
        public SameCompanySourceAttribute(params string[] args) : base(typeof(SameCompanySourceAttributeImpl))
        {
            // Wrapped in a one-element object array so that the whole string[] binds to the
            // implementation's string[] parameter.
            Arguments = new object[] { args };
        }

        private class SameCompanySourceAttributeImpl : IAsyncActionFilter
        {
            private readonly string _fieldName;
            private readonly ISourceRepository _repository;

            private readonly ICancellationService _cancellationService;

            public SameCompanySourceAttributeImpl(string[] args, ISourceRepository repository, ICancellationService cancellationService)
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
                    // Going through ToString lets the property be either a Guid or a string
                    // holding one; both produce the same id.
                    var sourceId = new Guid(val.GetType().GetProperty(_fieldName).GetValue(val).ToString());
                    var result = await _repository.ReadAsync(sourceId, _cancellationService.CancellationToken, false);
                    // A failed read and a read that finds no source are treated alike and refuse
                    // the request.
                    if (!result.IsOk() || result.Payload == null)
                    {
                        context.Result = new BadRequestResult();
                        return;
                    }

                    var companyId = result.Payload.CompanyId;
                    var company = context.HttpContext.User.FindFirst("Company");
                    if (company == null)
                    {
                        context.Result = new BadRequestResult();
                        return;
                    }

                    var requestingCompanyId =
                        new Guid(
                            company.Value);
                    // Guid comparison is by value, so the id parsed from the claim text matches
                    // the stored id whatever letter case the claim uses.
                    if (companyId != requestingCompanyId)
                    {
                        context.Result = new BadRequestResult();
                        return;
                    }
                }

                // The action runs only when no earlier branch has set a result.
                await next();
            }
        }
    }
}
