/*
 * Rejects a request with 400 Bad Request unless the printer whose id is held in a named property
 * of the "request" argument belongs to the company in the caller's "Company" claim; AuraAdmin
 * users pass unchecked. TypeFilterAttribute builds the private filter from the attribute's strings
 * and injects the printer repository and cancellation service. The flow is reflection on the
 * request, then one printer read, then a claim comparison, and any failed step sets a 400 result
 * and returns without calling next.
 */
using System.Reflection;
using System.Security.Claims;
using Aura.Printing.Domain.Repositories;
using Aura.Util;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;

namespace Aura.Printing.Domain.Filters;

public class SameCompanyPrinterStatAttribute: TypeFilterAttribute
{
    public SameCompanyPrinterStatAttribute(params string[] args) : base(typeof(SameCompanyPrinterStatAttributeImpl))
    {
        // Wrapping passes the string array whole as the filter's args parameter.
        Arguments = new object[] { args };
    }
    
    private sealed class SameCompanyPrinterStatAttributeImpl(string[] args, IPrinterRepository repository, ICancellationService cancellationService): IAsyncActionFilter
    {
        /// <summary>
        /// Only the first attribute argument is used, as the property name; an attribute with no
        /// arguments throws when the filter is built.
        /// </summary>
        private readonly string _fieldName = args[0];
        private readonly IPrinterRepository _repository = repository;
        private readonly ICancellationService _cancellationService = cancellationService;
        /// <summary>
        /// Reading through the service on each use returns whatever token the service currently
        /// holds.
        /// </summary>
        private CancellationToken _cancellationToken => _cancellationService.CancellationToken;

        
        public async Task OnActionExecutionAsync(ActionExecutingContext context, ActionExecutionDelegate next)
        {
      
            
            if (!context.HttpContext.User.IsInRole("AuraAdmin"))
            {
                // 1) First we need to extract argument value by key
                var requestValue = context.ActionArguments["request"];

                // finding id field value in request
                var fieldInfo = requestValue!.GetType().GetProperty(_fieldName);
                // A missing property on the request type is rejected with 400, but a property
                // holding null skips the check and lets the action run.
                if (fieldInfo != null)
                {
                    var idValue = fieldInfo.GetValue(requestValue);
                    if (idValue != null)
                    {
                        // A Guid property and a GUID string both parse to the same value through
                        // ToString.
                        Guid guidFieldValue = new Guid(idValue.ToString()!);

                        // The stored printer supplies the CompanyId that is compared with the
                        // claim.
                        var printerRes = await _repository.ReadByIdAsync(guidFieldValue, _cancellationToken);

                        // Failed reads and unknown printers both give 400, so the caller cannot
                        // tell them apart.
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
                else
                {
                    context.Result = new BadRequestResult();
                    return;
                }

            }

            await next.Invoke();
        }
    }
}
