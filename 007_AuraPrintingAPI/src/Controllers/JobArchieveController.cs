/*
 * Exposes the job-archive endpoints as POST actions under api/job-archieve, each passing one
 * MediatR request and wrapping whatever the handler returns in 200 OK. Most actions carry a
 * SameCompany* attribute that is given, through nameof, the name of the request property holding
 * the id it works on. The read-more action has no such attribute; it builds its company id from
 * the caller's Company claim instead. Several actions wrap the public request in an Inner type
 * with needFields false before sending, while the rest send the public request as is.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.JobArchieve;
using Aura.Monolith.API.Contract.Responses;
using Aura.Monolith.API.Contract.Requests.MaterialConsumptionArchive;
using Aura.Printing.Domain.Filters;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Aura.Printing.API.Controllers
{
    /// <summary>
    /// Every action requires the ConnectUser role, and ApiController binds each complex parameter
    /// from the JSON body.
    /// </summary>
    [Authorize(Roles = "ConnectUser")]
    [ApiController]
    [Route("api/job-archieve")]
    public class JobArchieveController : ControllerBase
    {
        /// <summary>
        /// Set once by constructor injection; the actions only forward requests through it.
        /// </summary>
        private readonly IMediator _mediator;

        public JobArchieveController(IMediator mediator)
        {
            _mediator = mediator;
        }

        [HttpPost("read-by-id")]
        [SameCompanyJobArchieve(nameof(RequestReadJobArchieveById.Id))]
        public async Task<IActionResult> ReadById(RequestReadJobArchieveById request)
        {
            // The handler receives the Inner wrapper, not the public request, and needFields is
            // fixed to false here, so callers cannot choose it.
            var winnerRequest = new RequestReadJobArchieveByIdInner(request, needFields: false);
            var response = await _mediator.Send(winnerRequest);

            return Ok(response);
        }

        [HttpPost("read-material-consumptions-by-archive-id")]
        [SameCompanyJobArchieve(nameof(RequestReadMaterialConsumptionsByArchiveId.ArchiveId))]
        public async Task<IActionResult> ReadMaterialConsumptionsByArchiveId(RequestReadMaterialConsumptionsByArchiveId request)
        {
            // Sent as is, with no Inner wrapper, so this handler takes the public request type
            // directly.
            var response = await _mediator.Send(request);

            return Ok(response);
        }

        [HttpPost("read-by-user-id")]
        [SameCompanyUser(nameof(RequestReadJobArchievesByUserId.UserId))]
        public async Task<IActionResult> ReadByUserId(RequestReadJobArchievesByUserId request)
        {
            var winnerRequest = new RequestReadJobArchievesByUserIdInner(request, needFields: false);
            var response = await _mediator.Send(winnerRequest);

            return Ok(response);
        }

        [HttpPost("read-by-printer-id")]
        [SameCompanyPrinter(nameof(RequestReadJobArchievesByPrinterId.PrinterId))]
        public async Task<IActionResult> ReadByPrinterId(RequestReadJobArchievesByPrinterId request)
        {
            var winnerRequest = new RequestReadJobArchievesByPrinterIdInner(request, needFields: false);
            var response = await _mediator.Send(winnerRequest);

            return Ok(response);
        }

        [HttpPost("read-by-source-id")]
        [SameCompanySource(nameof(RequestReadJobArchievesBySourceId.SourceId))]
        public async Task<IActionResult> ReadBySourceId(RequestReadJobArchievesBySourceId request)
        {
            // Like the material-consumption read, this action builds no Inner wrapper.
            var response = await _mediator.Send(request);

            return Ok(response);
        }

        [HttpPost("read-more")]
        public async Task<IActionResult> ReadByCompanyId(RequestReadMoreJobArchieves request)
        {
            // The company id comes from the token, not the body. If the Company claim is missing,
            // FindFirst returns null and .Value throws NullReferenceException. A value that is not
            // a GUID makes new Guid throw FormatException.
            var newRequest =
            new RequestReadJobArchivesByCompanyId(new Guid(HttpContext.User.FindFirst("Company")!.Value), request);

            var innerRequest= new RequestReadJobArchivesByCompanyIdInner(newRequest, needFields: false);
            var response = await _mediator.Send(innerRequest);
            return Ok(response);
        }

        /// <summary>
        /// This attribute is given the name of the Ids collection, where the other attributes here
        /// get a single id property.
        /// </summary>
        [HttpPost("read-user-counts")]
        [SameCompanyUsers(nameof(RequestReadJobArchievesCount.Ids))]
        public async Task<IActionResult> ReadCountsByUserIds(RequestReadJobArchievesCount request)
        {
            var response = await _mediator.Send(request);
            return Ok(response);
        }
    }
}
