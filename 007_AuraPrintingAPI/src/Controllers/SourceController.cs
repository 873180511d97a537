using System.Security.Claims;
using MediatR;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Source;
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Filters;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Aura.Printing.API.Controllers;

[Authorize(Roles = "ConnectUser")]
[ApiController]
[Route("api/source")]
public class SourceController : ControllerBase
{
    private readonly IMediator _mediator;

    public SourceController(IMediator mediator)
    {
        _mediator = mediator;
    }

    [HttpPost("create")]
    public async Task<IActionResult> Create([FromForm] RequestCreateSource request, IFormFile contentCode,
        IFormFile? contentProject)
    {
        Claim? companyClaim = HttpContext.User.FindFirst("Company");
        Claim? userClaim = HttpContext.User.FindFirst(ClaimTypes.NameIdentifier);

        if (companyClaim is null || userClaim is null)
        {
            throw new NullReferenceException("Company or user claim doesn't exist in HttpContext");
        }

        RequestCreateSourceInner requestInner = new RequestCreateSourceInner(request, new Guid(userClaim.Value),
            new Guid(companyClaim.Value), contentCode)
        {
            ContentProject = contentProject
        };

        BaseResponse<ResponseSource> response = await _mediator.Send(requestInner);

        return Ok(response);
    }

    [HttpPost("delete")]
    [SameCompanySource(nameof(RequestDeleteSource.Id))]
    public async Task<IActionResult> Delete(RequestDeleteSource request)
    {
        BaseResponse<ResponseSource> response = await _mediator.Send(request);

        return Ok(response);
    }

    [HttpPost("download-gcode")]
    [SameCompanySource(nameof(RequestDownloadSourceGCode.SourceId))]
    public async Task<IActionResult> DownloadGCode(RequestDownloadSourceGCode request)
    {
        BaseResponse<ResponseSourceFile> response = await _mediator.Send(request);

        return Ok(response);
    }

    [HttpPost("download-project")]
    [SameCompanySource(nameof(RequestDownloadSourceProject.SourceId))]
    public async Task<IActionResult> DownloadProject(RequestDownloadSourceProject request)
    {
        BaseResponse<ResponseSourceFile> response = await _mediator.Send(request);

        return Ok(response);
    }

    [HttpPost("get-size-limit")]
    public async Task<IActionResult> GetSizeLimit()
    {
        Claim? companyClaim = HttpContext.User.FindFirst("Company");

        if (companyClaim is null)
        {
            throw new NullReferenceException("Company claim doesn't exist in HttpContext");
        }

        BaseResponse<ResponseSourceGetSizeLimit> response =
            await _mediator.Send(new RequestGetSizeLimit(new Guid(companyClaim.Value)));

        return Ok(response);
    }

    [HttpPost("get-total-size")]
    public async Task<IActionResult> GetTotalSize()
    {
        Claim? companyClaim = HttpContext.User.FindFirst("Company");

        if (companyClaim is null)
        {
            throw new NullReferenceException("Company claim doesn't exist in HttpContext");
        }

        BaseResponse<ResponseSourceGetTotalSize> response =
            await _mediator.Send(new RequestGetTotalSize { CompanyId = new Guid(companyClaim.Value) });

        return Ok(response);
    }

    [HttpPost("read-all")]
    public async Task<IActionResult> ReadAll()
    {
        Claim? companyClaim = HttpContext.User.FindFirst("Company");

        if (companyClaim is null)
        {
            throw new NullReferenceException("Company claim doesn't exist in HttpContext");
        }

        RequestReadSourceAllInner request = new RequestReadSourceAllInner(new Guid(companyClaim.Value), needFields: false);

        BaseResponse<ResponseSources> response = await _mediator.Send(request);

        return Ok(response);
    }

    [HttpPost("read-more")]
    public async Task<IActionResult> ReadMore(RequestReadMoreSources request)
    {
        Claim? companyClaim = HttpContext.User.FindFirst("Company");

        if (companyClaim is null)
        {
            throw new NullReferenceException("Company claim doesn't exist in HttpContext");
        }

        RequestReadMoreSourcesInner requestInner =
            new RequestReadMoreSourcesInner(request, new Guid(companyClaim.Value), needFields: false);

        BaseResponse<ResponseSources> response = await _mediator.Send(requestInner);

        return Ok(response);
    }

    [HttpPost("read-more-by-group-id")]
    public async Task<IActionResult> ReadMoreByGroupId(RequestReadMoreSourcesByGroupId request)
    {
        BaseResponse<ResponseSources> response = await _mediator.Send(request);

        return Ok(response);
    }

    [HttpPost("read-by-id")]
    [SameCompanySource(nameof(RequestReadSourceById.Id))]
    public async Task<IActionResult> ReadById(RequestReadSourceById request)
    {
        RequestReadSourceByIdInner requestInner = new RequestReadSourceByIdInner(request, needFields: false);

        BaseResponse<ResponseSource> response = await _mediator.Send(requestInner);

        return Ok(response);
    }

    [HttpPost("read-by-ids")]
    [SameCompanyPrintJobSources(nameof(RequestReadSourceByIds.Ids))]
    public async Task<IActionResult> ReadByIds(RequestReadSourceByIds request)
    {
        RequestReadSourcesByIdsInner requestInner = new RequestReadSourcesByIdsInner(request, needFields: false);

        BaseResponse<ResponseSources> response = await _mediator.Send(requestInner);

        return Ok(response);
    }

    [HttpPost("update-content-code")]
    [SameCompanyPrintJobSourceFromArgument("id")]
    public async Task<IActionResult> UpdateContentCode([FromForm] Guid id, IFormFile contentCode)
    {
        BaseResponse<ResponseSource> response =
            await _mediator.Send(new RequestUpdateSourceContentCode(id, contentCode));

        return Ok(response);
    }

    [HttpPost("update-content-project")]
    [SameCompanyPrintJobSourceFromArgument("id")]
    public async Task<IActionResult> UpdateContentProject([FromForm] Guid id, IFormFile contentProject)
    {
        BaseResponse<ResponseSource> response =
            await _mediator.Send(new RequestUpdateSourceContentProject(id, contentProject));

        return Ok(response);
    }

    [HttpPost("update-source-group")]
    [SameCompanySource(nameof(RequestUpdateSourceSourceGroup.Id))]
    public async Task<IActionResult> UpdateSourceGroup(RequestUpdateSourceSourceGroup request)
    {
        BaseResponse<ResponseSource> response = await _mediator.Send(request);

        return Ok(response);
    }
}
