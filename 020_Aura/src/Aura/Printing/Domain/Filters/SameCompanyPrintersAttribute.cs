/*
 * Rejects a request with 400 Bad Request unless every printer listed in a named GUID collection
 * property of the "request" argument belongs to the company in the caller's "Company" claim;
 * AuraAdmin users skip the check. TypeFilterAttribute creates the private filter from the
 * attribute's strings and injects the printer repository and cancellation service. All printers
 * are loaded in one repository call and their company ids reduced to a distinct list.
 */
using System.Security.Claims;
using Aura.Printing.Domain.Repositories;
using Aura.Util;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;

namespace Aura.Printing.Domain.Filters;

public class SameCompanyPrintersAttribute : TypeFilterAttribute
{
    public SameCompanyPrintersAttribute(params string[] args) : base(typeof(SameCompanyPrintersAttributeImpl))
    {
        // The strings reach the filter together as its args parameter.
        Arguments = new object[] { args };
    }
    
    private sealed class SameCompanyPrintersAttributeImpl(string[] args, IPrinterRepository printerRepository, ICancellationService cancellationService): IAsyncActionFilter
    {
        /// <summary>
        /// args[0] names the property holding the printer ids; no arguments make this throw when
        /// the filter is built.
        /// </summary>
        private readonly string _fieldName = args[0];
        private readonly IPrinterRepository _printerRepository = printerRepository;
        private readonly ICancellationService _cancellationService = cancellationService;
        public async Task OnActionExecutionAsync(ActionExecutingContext context, ActionExecutionDelegate next)
        {

            if (!context.HttpContext.User.IsInRole("AuraAdmin"))
            {
                // 1) First we need to extract argument value by key
                var requestValue = context.ActionArguments["request"];
                // The property must exist and its value must be a sequence of Guid such as a list
                // or array, because otherwise the as cast gives null and nothing checks that
                // before the repository call.
                var printerIds = requestValue!.GetType().GetProperty(_fieldName)!
                    .GetValue(requestValue) as IEnumerable<Guid>;

                var printerRes = await _printerRepository.ReadByIdsAsync(printerIds!, _cancellationService.CancellationToken);
                if (!printerRes.IsOk() || printerRes.Payload == null)
                {
                    context.Result = new BadRequestResult();
                    return;
                }

                // Distinct collapses the loaded printers to their owning companies: printers of
                // companies A, A and B give [A, B], while A and A give [A].
                var printerCompanyIdClaim = printerRes.Payload.Select(a => a.CompanyId)
                    .Distinct().ToList();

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
                    // More than one distinct company is refused outright; with exactly one, that
                    // company must equal the claim, so [A, B] gives 400 and [A] passes only when
                    // the claim is A.
                    if (printerCompanyIdClaim.Count > 1 || !printerCompanyIdClaim.First().Equals(guidCompanyIdClaim))
                    {
                        context.Result = new BadRequestResult();
                        return;
                    }
                }
            }

            await next.Invoke();
        }
    }
}
