/*
 * Guards an MVC action so that a caller who is not in the AuraAdmin role can only act on a source
 * that belongs to their own company. The attribute names one action argument. TypeFilterAttribute
 * builds the nested filter, and dependency injection supplies its repository and cancellation
 * service. The filter reads the named argument as a source id, loads that source and compares its
 * CompanyId with the caller's Company claim. A failed lookup, a missing claim or a different
 * company ends the request with 400 Bad Request before the action runs; otherwise control passes
 * on through next().
 */
using Aura.Printing.Domain.Repositories;
using Aura.Util;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using System;
using System.Threading.Tasks;

namespace Aura.Printing.Domain.Filters
{
    /// <summary>
    /// Check whether the sources that are part of the PrintJob belong to the company of the requestor
    /// Source ID are in a Guid in property <param name="args">0</param>, check whether their company is the same as the company id in Monolith
    /// </summary>
    public class SameCompanyPrintJobSourceFromArgumentAttribute : TypeFilterAttribute
    {
        public SameCompanyPrintJobSourceFromArgumentAttribute(params string[] args) : base(typeof(SameCompanyPrintJobSourceFromArgumentAttributeImpl))
        {
            // The array is wrapped in a one-element object array so that the whole string[] binds
            // to the implementation's string[] constructor parameter; assigning args directly
            // would pass each name as a separate constructor argument.
            Arguments = new object[] { args };
        }

        private sealed class SameCompanyPrintJobSourceFromArgumentAttributeImpl : IAsyncActionFilter
        {
            private readonly string _argName;
            private readonly ISourceRepository _repository;

            private readonly ICancellationService _cancellationService;

            public SameCompanyPrintJobSourceFromArgumentAttributeImpl(string[] args, ISourceRepository repository, ICancellationService cancellationService)
            {
                // Only the first name is used, and it is the key of an action argument itself
                // rather than a property of a request object.
                _argName = args[0];
                _repository = repository;
                _cancellationService = cancellationService;
            }

            public async Task OnActionExecutionAsync(ActionExecutingContext context, ActionExecutionDelegate next)
            {
                // Only for not monolith admin!
                if (!context.HttpContext.User.IsInRole("AuraAdmin"))
                {
                    var val = context.ActionArguments[_argName];
                    // A null argument skips the company check entirely and the action runs
                    // unchecked.
                    if (val != null)
                    {
                        var sourceId = new Guid(val.ToString());
                        // The id goes through its string form, so the argument may be a Guid or a
                        // string holding one.
                        var result = await _repository.ReadAsync(sourceId, _cancellationService.CancellationToken, false);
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
                        if (companyId != requestingCompanyId)
                        {
                            context.Result = new BadRequestResult();
                            return;
                        }
                    }
                }

                // Admins and callers whose source matched both reach this point; no Result has
                // been set, so the action executes.
                await next();
            }
        }
    }
}
