/*
 * Allows a caller outside the AuraAdmin role to act on a set of monolith users only when all of
 * them belong to the caller's company. Through reflection, the filter reads the property named by
 * the attribute's first argument on the action argument keyed "request" as a sequence of Guids and
 * loads those users in one repository call. It refuses users spread over several companies before
 * it even reads the claim, and then compares the one remaining company with the caller's Company
 * claim. A failed lookup, a missing claim or a mismatch yields 400 Bad Request. A null request and
 * an empty or absent id list let the action proceed unchecked.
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
    /// Check whether the monolith users belongs to the company of the requestor
    /// Obtain the users from the list of Guids <param name="args">0</param> & check whether this company is the same as the company id in Monolith
    /// </summary>
    public class SameCompanyUsersAttribute : TypeFilterAttribute
    {
        public SameCompanyUsersAttribute(params string[] args) : base(typeof(SameCompanyUsersAttributeImpl))
        {
            // Wrapping args in a one-element object array binds the whole string[] to the
            // implementation's string[] parameter.
            Arguments = new object[] { args };
        }

        private sealed class SameCompanyUsersAttributeImpl : IAsyncActionFilter
        {
            private readonly string _fieldName;
            private readonly IMonolithUserRepository _monolithUserRepository;

            private readonly ICancellationService _cancellationService;

            public SameCompanyUsersAttributeImpl(string[] args, IMonolithUserRepository monolithUserRepository, ICancellationService cancellationService)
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
                    if (val != null)
                    {
                        var monolithUserIds =
                            val.GetType().GetProperty(_fieldName).GetValue(val) as IEnumerable<Guid>;
                        // Only a non-empty sequence of Guids is checked; null or an empty list
                        // skips the check and the action runs.
                        if (monolithUserIds != null && monolithUserIds.Any())
                        {
                            // All users are fetched in one call rather than one call per id.
                            var result = await _monolithUserRepository.ReadByIdsAsync(monolithUserIds, _cancellationService.CancellationToken, false);
                            if (!result.IsOk() || result.Payload == null)
                            {
                                context.Result = new BadRequestResult();
                                return;
                            }

                            var companyIds = result.Payload.Select(a => a.CompanyId).Distinct().ToList();
                            // Users from companies X and Y give two distinct ids, and the request
                            // is refused before the Company claim is read at all.
                            if (companyIds.Count > 1)
                            {
                                context.Result = new BadRequestResult();
                                return;
                            }

                            // With a single distinct company left, that company stands for every
                            // loaded user.
                            var companyId = companyIds.First();

                            var company = context.HttpContext.User.FindFirst("Company");
                            if (company == null)
                            {
                                context.Result = new BadRequestResult();
                                return;
                            }

                            var requestingCompanyId =
                                new Guid(
                                    company.Value);
                            // That shared company must equal the caller's company; a different one
                            // refuses the whole batch.
                            if (companyId != requestingCompanyId)
                            {
                                context.Result = new BadRequestResult();
                                return;
                            }
                        }
                    }
                }
                // Reached by admins, by requests without user ids, and by batches whose users all
                // belong to the caller's company.
                await next();
            }
        }
    }
}
