/*
 * Serves source-group operations on the same pattern: each POST action forwards a MediatR request
 * and returns its BaseResponse with status 200. Read-all, create and read-by-name take the company
 * id from the "Company" claim, and create also takes the user id from NameIdentifier, before
 * wrapping the body in an "Inner" request. Id-based actions rely on filter attributes given the
 * name of the request's id property. Only delete adds the CompanyAdmin role on top of the
 * class-wide ConnectUser requirement.
 */
using System.Security.Claims;
using MediatR;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.SourceGroup;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Aura.Printing.API.Controllers;

[Authorize(Roles = "ConnectUser")]
[ApiController]
[Route("api/source-group")]
public class SourceGroupController : ControllerBase
{
    private readonly IMediator _mediator;

    public SourceGroupController(IMediator mediator)
    {
        _mediator = mediator;
    }

    [HttpPost("read-all")]
    public async Task<IActionResult> ReadAll()
    {
        Claim? companyClaim = HttpContext.User.FindFirst("Company");

        if (companyClaim is null)
        {
            // A missing claim throws NullReferenceException instead of returning a status result;
            // a claim that is not a Guid string makes new Guid throw FormatException.
            throw new NullReferenceException("Company claim doesn't exist in HttpContext");
        }

        RequestReadSourceGroupAllInner request =
            new RequestReadSourceGroupAllInner(new Guid(companyClaim.Value), needFields: false);

        BaseResponse<Aura.Monolith.API.Contract.Responses.ResponseSourceGroups> response = await _mediator.Send(request);

        return Ok(response);
    }

    [HttpPost("create")]
    public async Task<IActionResult> Create(RequestCreateSourceGroup request)
    {
        Claim? companyClaim = HttpContext.User.FindFirst("Company");
        Claim? userClaim = HttpContext.User.FindFirst(ClaimTypes.NameIdentifier);

        if (companyClaim is null || userClaim is null)
        {
            throw new NullReferenceException("Company or user claim doesn't exist in HttpContext");
        }

        // Arguments are positional, company id before user id; both are Guids, so swapping them
        // would still compile, which makes this order the thing to check when changing the call.
        RequestCreateSourceGroupInner requestInner = new RequestCreateSourceGroupInner(request, new Guid(companyClaim.Value), new Guid(userClaim.Value));

        BaseResponse<Aura.Monolith.API.Contract.Responses.ResponseSourceGroup> response = await _mediator.Send(requestInner);
        
        return Ok(response);
    }

    [HttpPost("delete")]
    [Authorize(Roles = "CompanyAdmin")]
    [Domain.Filters.SameCompanySourceGroup(nameof(RequestDeleteSourceGroup.Id))]
    public async Task<IActionResult> Delete(RequestDeleteSourceGroup request)
    {
        BaseResponse<Aura.Monolith.API.Contract.Responses.ResponseSourceGroup> response = await _mediator.Send(request);
        
        return Ok(response);
    }

    [HttpPost("read-by-id")]
    [Domain.Filters.SameCompanySourceGroup(nameof(RequestReadSourceGroupById.Id))]
    public async Task<IActionResult> ReadById(RequestReadSourceGroupById request)
    {
        RequestReadSourceGroupByIdInner requestInner =
            new RequestReadSourceGroupByIdInner(request, needFields: false);

        BaseResponse<Aura.Monolith.API.Contract.Responses.ResponseSourceGroup> response = await _mediator.Send(requestInner);

        return Ok(response);
    }

    [HttpPost("read-by-ids")]
    [Domain.Filters.SameCompanyPrintJobSourceGroups(nameof(RequestReadSourceGroupByIds.Ids))]
    public async Task<IActionResult> ReadByIds(RequestReadSourceGroupByIds request)
    {
        RequestReadSourceGroupByIdsInner requestInner =
            new RequestReadSourceGroupByIdsInner(request, needFields: false);

        BaseResponse<Aura.Monolith.API.Contract.Responses.ResponseSourceGroups> response = await _mediator.Send(requestInner);

        return Ok(response);
    }

    [HttpPost("read-by-name")]
    public async Task<IActionResult> ReadByName(RequestReadSourceGroupByName request)
    {
        Claim? companyClaim = HttpContext.User.FindFirst("Company");

        if (companyClaim is null)
        {
            throw new NullReferenceException("Company claim doesn't exist in HttpContext");
        }

        // The name lookup is scoped by the company id from the claim; there is no id property here
        // for a filter attribute to read.
        RequestReadSourceGroupByNameInner requestInner = new RequestReadSourceGroupByNameInner(request, companyId: new Guid(companyClaim.Value), needFields: false);

        BaseResponse<Aura.Monolith.API.Contract.Responses.ResponseSourceGroup> response = await _mediator.Send(requestInner);
        
        return Ok(response);
    }

    [HttpPost("update")]
    [Domain.Filters.SameCompanySourceGroup(nameof(RequestUpdateSourceGroup.Id))]
    public async Task<IActionResult> Update(RequestUpdateSourceGroup request)
    {
        BaseResponse<Aura.Monolith.API.Contract.Responses.ResponseSourceGroup> response = await _mediator.Send(request);
        
        return Ok(response);
    }
}
