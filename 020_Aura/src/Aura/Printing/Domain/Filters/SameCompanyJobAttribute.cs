/*
 * Rejects a request with 400 Bad Request unless the job whose id is read from a named property of
 * the "request" argument belongs to the company in the caller's "Company" claim; AuraAdmin users
 * pass unchecked. TypeFilterAttribute creates the private filter, passing the attribute's strings
 * as args and injecting the job repository and cancellation service. The job's stored CompanyId,
 * not anything in the request, decides access.
 */
using System.Reflection;
using System.Security.Claims;
using Aura.Printing.Domain.Repositories;
using Aura.Util;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;

namespace Aura.Printing.Domain.Filters;

public class SameCompanyJobAttribute : TypeFilterAttribute
{
    public SameCompanyJobAttribute(params string[] args) : base(typeof(SameCompanyPrintJobAttributeImpl))
    {
        // Wrapping keeps all strings together as the filter's one args parameter.
        Arguments = new object[] { args };
    }

    private sealed class SameCompanyPrintJobAttributeImpl(
        string[] args,
        IJobRepository repository,
        ICancellationService cancellationService) : IAsyncActionFilter
    {
        /// <summary>
        /// Only args[0] is read, naming the property that holds the job id; no arguments makes this
        /// throw when the filter is built.
        /// </summary>
        private readonly string _fieldName = args[0];
        private readonly IJobRepository _repository = repository;
        private readonly ICancellationService _cancellationService = cancellationService;
        public async Task OnActionExecutionAsync(ActionExecutingContext context, ActionExecutionDelegate next)
        {

            if (!context.HttpContext.User.IsInRole("AuraAdmin"))
            {
                // 1) First we need to extract argument value by key
                var requestValue = context.ActionArguments["request"];

                // finding id field value in request
                var fieldInfo = requestValue!.GetType().GetProperty(_fieldName);
                // If the property is missing or holds null the whole check is skipped and the
                // action runs.
                if (fieldInfo != null)
                {
                    var idValue = fieldInfo.GetValue(requestValue);
                    if (idValue != null)
                    {
                        // ToString lets the property be a Guid or a GUID string; both parse to the
                        // same value.
                        Guid guidFieldValue = new Guid(idValue.ToString()!);

                        // The repository read uses the token held by the cancellation service.
                        var jobRes = await _repository.ReadAsync(guidFieldValue, _cancellationService.CancellationToken);

                        // Not found and read failure both give 400 before the claim is examined.
                        if (!jobRes.IsOk() || jobRes.Payload == null)
                        {
                            context.Result = new BadRequestResult();
                            return;
                        }

                        Guid jobCompanyIdClaim = jobRes.Payload.CompanyId;

                        //2) Now we need to check if CompanyId from db equals one from Company field
                        var companyClaim = context.HttpContext.User.FindFirst("Company");
                        if (companyClaim == null)
                        {
                            // A user with no "Company" claim is refused even when the job exists.
                            context.Result = new BadRequestResult();
                            return;
                        }
                        if (companyClaim != null)
                        {
                            Guid guidCompanyIdClaim = new Guid(companyClaim.Value);
                            if (jobCompanyIdClaim != guidCompanyIdClaim)
                            {
                                context.Result = new BadRequestResult();
                                return;
                            }
                        }
                    }
                }
            }

            await next.Invoke();
        }
    }
}
