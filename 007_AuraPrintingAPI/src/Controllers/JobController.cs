/*
 * Exposes job create, read, update and delete operations as POST endpoints under api/job, each
 * forwarding one MediatR request and returning its result in 200 OK. Most actions carry
 * SameCompany* attributes that are given the names of request properties holding printer, source,
 * job or user ids. Actions that need the caller's identity read it from claims. Create uses both
 * the Company and name-identifier claims, read-more-my-jobs uses the name identifier, and
 * read-more-jobs uses the Company claim; each builds a larger request around the body. Most read
 * actions wrap their request in an Inner type with needFields false.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Job;
using Aura.Monolith.API.Contract.Responses;
using Aura.Identity.API.Contract.Responses;
using Aura.Printing.Domain.Filters;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System.Security.Claims;

namespace Aura.Printing.API.Controllers
{
    /// <summary>
    /// Every action needs the ConnectUser role, and ApiController binds each complex parameter from
    /// the request body.
    /// </summary>
    [Authorize(Roles = "ConnectUser")]
    [ApiController]
    [Route("api/job")]
    public class JobController : ControllerBase
    {
        private readonly IMediator _mediator;

        public JobController(IMediator mediator)
        {
            _mediator = mediator;
        }

        [HttpPost("create")]
        [SameCompanyPrinter(nameof(RequestCreateJob.PrinterId))]
        [SameCompanySource(nameof(RequestCreateJob.JobSourceId))]
        public async Task<IActionResult> Create(RequestCreateJob request)
        {
            // The name-identifier lookup uses the standard ClaimTypes.NameIdentifier URI, so it
            // finds the user id only if the token carries it under that claim type.
            ClaimsPrincipal user = HttpContext.User;
            var company = user.FindFirst("Company");
            var usr = user.FindFirst("http://schemas.xmlsoap.org/ws/2005/05/identity/claims/nameidentifier");

            // Both claims are checked before parsing, so a missing one stops the action with
            // NullReferenceException before anything is sent. A value that is present but is not a
            // GUID still throws FormatException at new Guid.
            if (company is null || usr is null)
            {
                throw new NullReferenceException("Company or user claim doesn't exist in HttpContext");
            }

            // The argument order is user id, then company id, then the body. Swapping the two Guid
            // arguments would still compile, because both have the same type.
            var requestInner = new RequestCreateJobInner(new Guid(usr.Value), new Guid(company.Value), request);
            var response = await _mediator.Send(requestInner);

            return Ok(response);
        }

        [HttpPost("delete")]
        [SameCompanyJob(nameof(RequestDeleteJob.Id))]
        public async Task<IActionResult> Delete(RequestDeleteJob request)
        {
            var response = await _mediator.Send(request);

            return Ok(response);
        }

        [HttpPost("read-by-id")]
        [SameCompanyJob(nameof(RequestReadJobById.Id))]
        public async Task<IActionResult> ReadById(RequestReadJobById request)
        {
            // Each Inner read wrapper in this controller passes needFields false, so no endpoint
            // lets the caller set it.
            var winnerRequest = new RequestReadJobByIdInner(request, needFields: false);
            var response = await _mediator.Send(winnerRequest);

            return Ok(response);
        }

        /// <summary>
        /// This overloads ReadById by parameter type. MVC tells the two apart by route (read-by-id
        /// versus read-by-id-printer), and this one is checked by printer id rather than job id.
        /// </summary>
        [HttpPost("read-by-id-printer")]
        [SameCompanyPrinter(nameof(RequestReadMoreForPrinter.PrinterId))]
        public async Task<IActionResult> ReadById(RequestReadMoreForPrinter request)
        {
            var winnerRequest = new RequestReadMoreForPrinterInner(request, needFields: false);
            var response = await _mediator.Send(winnerRequest);

            return Ok(response);
        }

        /// <summary>
        /// No SameCompany attribute is applied and no claim is read here, so the request reaches
        /// the handler exactly as bound from the body.
        /// </summary>
        [HttpPost("read-users-by-job-count-paged")]
        public async Task<IActionResult> ReadUsersByJobCountPaged(RequestReadUsersByJobCountPaged request)
        {
            var response = await _mediator.Send(request);

            return Ok(response);
        }

        [HttpPost("read-by-id-source")]
        [SameCompanySource(nameof(RequestReadByIdSource.SourceId))]
        public async Task<IActionResult> ReadByIdSource(RequestReadByIdSource request)
        {
            var winnerRequest = new RequestReadByIdSourceInner(request, needFields: false);
            var response = await _mediator.Send(winnerRequest);

            return Ok(response);
        }

        [HttpPost("update-main-data")]
        [SameCompanyJob(nameof(RequestUpdateJobMainData.Id))]
        public async Task<IActionResult> UpdateMainData(RequestUpdateJobMainData request)
        {
            var response = await _mediator.Send(request);

            return Ok(response);
        }

        /// <summary>
        /// The status, order and main-data updates all send the public request unwrapped, each with
        /// its job-id property named for the attribute.
        /// </summary>
        [HttpPost("update-status")]
        [SameCompanyJob(nameof(RequestChangeJobState.JobId))]
        public async Task<IActionResult> UpdateStatus(RequestChangeJobState request)
        {
            var response = await _mediator.Send(request);

            return Ok(response);
        }

        [HttpPost("update-order")]
        [SameCompanyJob(nameof(RequestUpdateJobOrder.JobId))]
        public async Task<IActionResult> UpdateOrder(RequestUpdateJobOrder request)
        {
            var response = await _mediator.Send(request);

            return Ok(response);
        }

        /// <summary>
        /// The user id comes only from the caller's name-identifier claim, so the handler is asked
        /// about the caller's own id. A missing claim throws before any request is sent.
        /// </summary>
        [HttpPost("read-more-my-jobs")]
        public async Task<IActionResult> ReadByUserId(RequestReadMoreJobs request)
        {
            ClaimsPrincipal user = HttpContext.User;
            var usr = user.FindFirst("http://schemas.xmlsoap.org/ws/2005/05/identity/claims/nameidentifier");

            if (usr is null)
            {
                throw new NullReferenceException("User claim doesn't exist in HttpContext");
            }

            // The request is built in two layers. The claim id and the body form a
            // RequestReadMoreJobsForUser, the same type read-more-user-jobs accepts, and it is
            // wrapped exactly as that endpoint does, so both reach the same MediatR handler.
            var winnerRequest = new RequestReadMoreJobsForUserInner(new RequestReadMoreJobsForUser(new Guid(usr.Value), request), needFields: false);
            var response = await _mediator.Send(winnerRequest);

            return Ok(response);
        }

        /// <summary>
        /// Same method name as the action above, but with a different body type and route. Here the
        /// user id comes from the body and is named for the SameCompanyUser attribute.
        /// </summary>
        [HttpPost("read-more-user-jobs")]
        [SameCompanyUser(nameof(RequestReadMoreJobsForUser.UserId))]
        public async Task<IActionResult> ReadByUserId(RequestReadMoreJobsForUser request)
        {
            var winnerRequest = new RequestReadMoreJobsForUserInner(request, needFields: false);
            var response = await _mediator.Send(winnerRequest);

            return Ok(response);
        }

        [HttpPost("read-more-jobs")]
        public async Task<IActionResult> ReadByCompanyId(RequestReadMoreJobs request)
        {
            // This uses the null-forgiving operator rather than Create's explicit check. A missing
            // Company claim throws NullReferenceException at .Value, and a non-GUID value throws
            // FormatException.
            var newRequest =
            new RequestReadMoreForCompany(new Guid(HttpContext.User.FindFirst("Company")!.Value), request);

            var innerRequest= new RequestReadMoreForCompanyInner(newRequest, needFields: false);
            var response = await _mediator.Send(innerRequest);
            return Ok(response);
        }

        /// <summary>
        /// The attribute gets the name of a collection of user ids, not a single id.
        /// </summary>
        [HttpPost("read-user-job-counts")]
        [SameCompanyUsers(nameof(RequestReadJobCountForUserIds.UserIds))]
        public async Task<IActionResult> ReadCountForUserIds(RequestReadJobCountForUserIds request)
        {
            var response = await _mediator.Send(request);
            return Ok(response);
        }

        /// <summary>
        /// Sent unwrapped, like the remaining actions below.
        /// </summary>
        [HttpPost("read-active-job")]
        [SameCompanyPrinter(nameof(RequestReadActiveJobsByPrinterId.PrinterId))]
        public async Task<IActionResult> ReadActiveJob(RequestReadActiveJobsByPrinterId request)
        {
            var response = await _mediator.Send(request);
            return Ok(response);
        }

        [HttpPost("read-adjacent")]
        [SameCompanyJob(nameof(RequestReadAdjacentJobs.JobId))]
        public async Task<IActionResult> ReadAdjacent(RequestReadAdjacentJobs request)
        {
            var response = await _mediator.Send(request);
            return Ok(response);
        }

        /// <summary>
        /// Force-start uses the same job-id attribute as the update actions and sends the public
        /// request unwrapped.
        /// </summary>
        [HttpPost("force-start")]
        [SameCompanyJob(nameof(RequestJobForceStart.Id))]
        public async Task<IActionResult> ForceStart(RequestJobForceStart request)
        {
            var response = await _mediator.Send(request);
            return Ok(response);
        }
    }
}
