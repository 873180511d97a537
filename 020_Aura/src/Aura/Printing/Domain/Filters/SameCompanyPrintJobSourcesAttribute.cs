/*
 * Checks, for callers not in the AuraAdmin role, that every source id in the action's "request"
 * argument belongs to the caller's company. The filter casts the argument to
 * RequestReadSourceByIds and loads its Ids in one repository read. It then compares the set of
 * distinct CompanyId values with the Company claim of the current user. A failed read, a missing
 * claim or a company mismatch replaces the result with 400 Bad Request so the action never runs;
 * otherwise next() is awaited.
 */
using Aura.Monolith.API.Contract.Requests.Source;
using Aura.Printing.Domain.Repositories;
using Aura.Util;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Aura.Printing.Domain.Filters
{
    /// <summary>
    /// Check whether the sources that are part of the PrintJob belong to the company of the requestor
    /// Sources IDs are in list of Guids in field <param name="args">0</param>, check whether their company is the same as the company id in Monolith
    /// </summary>
    public class SameCompanyPrintJobSourcesAttribute : TypeFilterAttribute
    {
        public SameCompanyPrintJobSourcesAttribute(params string[] args) : base(typeof(SameCompanyPrintJobSourcesAttributeImpl))
        {
            // The single-element object array makes the string[] reach the implementation
            // constructor as one argument.
            Arguments = new object[] { args };
        }

        private sealed class SameCompanyPrintJobSourcesAttributeImpl : IAsyncActionFilter
        {
            private readonly string _fieldName;
            private readonly ISourceRepository _repository;

            private readonly ICancellationService _cancellationService;

            public SameCompanyPrintJobSourcesAttributeImpl(string[] args, ISourceRepository repository, ICancellationService cancellationService)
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
                    // The id list comes from the Ids property of the typed request, not from a
                    // property looked up by name.
                    var printJobFromSource = context.ActionArguments["request"] as RequestReadSourceByIds;
                    var result = await _repository.ReadByIdsAsync(printJobFromSource.Ids, _cancellationService.CancellationToken, false);
                    if (!result.IsOk() || result.Payload == null)
                    {
                        context.Result = new BadRequestResult();
                        return;
                    }

                    // Duplicate companies collapse, so ten sources of one company give a one-entry
                    // list.
                    var companyIds = result.Payload.Select(a => a.CompanyId).Distinct().ToList();
                    var company = context.HttpContext.User.FindFirst("Company");
                    if (company == null)
                    {
                        context.Result = new BadRequestResult();
                        return;
                    }

                    var requestingCompanyId = new Guid(company.Value);
                    // Ids that point to sources of companies X and Y give two distinct entries and
                    // the request is refused; only a single company that equals the claim passes.
                    if (companyIds.Count > 1 || !companyIds.First().Equals(requestingCompanyId))
                    {
                        context.Result = new BadRequestResult();
                        return;
                    }
                }

                await next();
            }
        }
    }
}
