/*
 * Rejects a request with 400 Bad Request unless the printer whose id is passed directly as a named
 * action argument, such as a route or query value, belongs to the company in the caller's
 * "Company" claim; AuraAdmin users skip the check. TypeFilterAttribute creates the private filter
 * from the attribute's strings and injects the printer repository and cancellation service. It
 * differs from the property-based variants in reading the argument itself, not a field of a
 * request object.
 */
using System.Security.Claims;
using Aura.Printing.Domain.Repositories;
using Aura.Util;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;

namespace Aura.Printing.Domain.Filters;

public class SameCompanyPrinterFromArgumentAttribute : TypeFilterAttribute
{
    public SameCompanyPrinterFromArgumentAttribute(params string[] args) : base(typeof(SameCompanyPrinterFromArgumentAttributeImpl))
    {
        // All attribute strings reach the filter together as its args parameter.
        Arguments = new object[] { args };
    }

    private sealed class SameCompanyPrinterFromArgumentAttributeImpl(
        string[] args,
        IPrinterRepository printerRepository,
        ICancellationService cancellationService) : IAsyncActionFilter
    {
        /// <summary>
        /// args[0] is the name of the action parameter carrying the printer id; no arguments make
        /// this throw when the filter is built.
        /// </summary>
        private readonly string _argName = args[0];
        private readonly IPrinterRepository _printerRepository = printerRepository;
        private readonly ICancellationService _cancellationService = cancellationService;
        public async Task OnActionExecutionAsync(ActionExecutingContext context, ActionExecutionDelegate next)
        {

            if (!context.HttpContext.User.IsInRole("AuraAdmin"))
            {

                // The action must bind an argument with that name, because the indexer throws for
                // an absent key.
                var argValue = context.ActionArguments[_argName];
                // A null argument skips the check, so the action runs without a company
                // comparison.
                if (argValue != null)
                {
                    // ToString accepts either a Guid or string parameter; both parse to the same
                    // GUID.
                    var printerId = new Guid(argValue.ToString()!);
                    var printerRes = await _printerRepository.ReadByIdAsync(printerId, _cancellationService.CancellationToken);

                    // Unknown printers and failed reads are answered with 400 before the claim is
                    // read.
                    if (!printerRes.IsOk() || printerRes.Payload == null)
                    {
                        context.Result = new BadRequestResult();
                        return;
                    }

                    Guid printerCompanyIdClaim = printerRes.Payload.CompanyId;

                    //2) Now we need to check if CompanyId from db equals one from Company field
                    var companyClaim = context.HttpContext.User.FindFirst("Company");
                    if (companyClaim == null)
                    {
                        context.Result = new BadRequestResult();
                        return;
                    }
                    if (companyClaim != null)
                    {
                        Guid guidCompanyIdClaim = new Guid(companyClaim.Value);
                        if (printerCompanyIdClaim != guidCompanyIdClaim)
                        {
                            context.Result = new BadRequestResult();
                            return;
                        }
                    }
                }
            }

            await next.Invoke();
        }
    }


}
