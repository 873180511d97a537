/*
 * Restricts an action so that a caller outside the AuraAdmin role can only name source groups of
 * their own company. The filter uses reflection on the action argument keyed "request" and reads
 * the property named by the attribute's first argument as a sequence of Guids. It loads all of
 * those groups in one repository call and compares their distinct company ids with the caller's
 * Company claim. A failed lookup, a missing claim, or a foreign or mixed company set ends the
 * request with 400 Bad Request. A null request or an empty or absent id list lets the action
 * proceed without a check.
 */
using Aura.Printing.Domain.Repositories;
using Aura.Util;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Aura.Printing.Domain.Filters
{
    /// <summary>
    /// Check whether the source groups that are part of the PrintJob belong to the company of the requestor
    /// Source groups IDs are in list of Guids in field <param name="args">0</param>, check whether their company is the same as the company id in Monolith
    /// </summary>
    public class SameCompanyPrintJobSourceGroupsAttribute : TypeFilterAttribute
    {
        public SameCompanyPrintJobSourceGroupsAttribute(params string[] args) : base(typeof(SameCompanyPrintJobSourceGroupsAttributeImpl))
        {
            // Wrapping args in a one-element object array binds the whole string[] to the
            // implementation's single string[] parameter instead of spreading the names out.
            Arguments = new object[] { args };
        }

        private sealed class SameCompanyPrintJobSourceGroupsAttributeImpl : IAsyncActionFilter
        {
            private readonly string _fieldName;
            private readonly ISourceGroupRepository _repository;

            private readonly ICancellationService _cancellationService;

            public SameCompanyPrintJobSourceGroupsAttributeImpl(string[] args, ISourceGroupRepository repository, ICancellationService cancellationService)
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
                    if (val != null)
                    {
                        var sourceGroupIds =
                            val.GetType().GetProperty(_fieldName).GetValue(val) as IEnumerable<Guid>;
                        // Only checked when source group ids are given
                        if (sourceGroupIds != null && sourceGroupIds.Any())
                        {
                            // All groups are read in a single call rather than one call per id.
                            var result = await _repository.ReadByIdsAsync(sourceGroupIds, _cancellationService.CancellationToken, false);
                            if (!result.IsOk() || result.Payload == null)
                            {
                                context.Result = new BadRequestResult();
                                return;
                            }

                            // Ids are collapsed to distinct companies: if groups A and B both
                            // belong to company X, the list is [X], a single entry that must equal
                            // the caller's company.
                            var companyIds = result.Payload.Select(a => a.CompanyId).Distinct().ToList();
                            var company = context.HttpContext.User.FindFirst("Company");
                            if (company == null)
                            {
                                context.Result = new BadRequestResult();
                                return;
                            }

                            var requestingCompanyId = new Guid(company.Value);

                            // More than one distinct company means at least one group is foreign,
                            // so the request is refused even when one of the companies is the
                            // caller's.
                            if (companyIds.Count > 1 || !companyIds.First().Equals(requestingCompanyId))
                            {
                                context.Result = new BadRequestResult();
                                return;
                            }
                        }
                    }
                }
                await next();
            }
        }
    }
}
