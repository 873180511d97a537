/*
 * Exposes printer and printer-model operations as POST endpoints that each build a MediatR request
 * and return the mediator's BaseResponse inside an HTTP 200 result. Handlers that need the
 * caller's identity get it from the authenticated user's claims: the NameIdentifier claim and a
 * "Company" claim are parsed as Guids and wrapped, together with the incoming body, into an
 * "Inner" request. Endpoints that act on existing printers by id carry a company filter attribute
 * given the name of the request's id property. The injected mediator is the only shared state.
 */
using System.Security.Claims;
using MediatR;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Printer;
using Aura.Monolith.API.Contract.Requests.PrinterModel;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Aura.Printing.API.Controllers;

/// <summary>
/// Every action inherits this ConnectUser role requirement; where an action adds its own Authorize
/// with CompanyAdmin, ASP.NET Core requires both roles, not either one.
/// </summary>
[Authorize(Roles = "ConnectUser")]
[ApiController]
[Route("api/printer")]
public class PrinterController : ControllerBase
{
    private readonly IMediator _mediator;

    public PrinterController(IMediator mediator)
    {
        _mediator = mediator;
    }

    [HttpPost("read-model-all")]
    public async Task<IActionResult> GetAllPrinterModels()
    {
        RequestReadPrinterModelAll request = new RequestReadPrinterModelAll();
        
        BaseResponse<Aura.Monolith.API.Contract.Responses.ResponsePrinterModels>  response = await _mediator.Send(request);
        
        return Ok(response);
    }

    [HttpPost("create")]
    [Authorize(Roles = "CompanyAdmin")]
    public async Task<IActionResult> CreateNewPrinter(RequestCreatePrinter request)
    {
        // Both claims must be present before anything is sent; a missing one ends the request with
        // a NullReferenceException, and a value that is not a Guid string makes the Guid
        // constructor throw FormatException.
        Claim? userClaim = HttpContext.User.FindFirst(ClaimTypes.NameIdentifier);
        Claim? companyClaim = HttpContext.User.FindFirst("Company");

        if (userClaim is null || companyClaim is null)
        {
            throw new NullReferenceException("Company or user claim doesn't exist in HttpContext");
        }
        
        // Named arguments keep the two Guids from being swapped; the user and company ids come
        // from the claims, not from the request body.
        RequestCreatePrinterInner requestInner = new RequestCreatePrinterInner(
            outer: request, 
            userId: new Guid(userClaim.Value), 
            companyId: new Guid(companyClaim.Value));

        BaseResponse<Aura.Monolith.API.Contract.Responses.ResponsePrinter> response = await _mediator.Send(requestInner);
        
        // Ok yields status 200 whatever the BaseResponse holds, so any success or error detail
        // travels in the body.
        return Ok(response);
    }

    [HttpPost("delete")]
    [Authorize(Roles = "CompanyAdmin")]
    [Domain.Filters.SameCompanyPrinter(nameof(RequestDeletePrinter.Id))]
    public async Task<IActionResult> DeletePrinter(RequestDeletePrinter request)
    {
        BaseResponse<Aura.Monolith.API.Contract.Responses.ResponsePrinterId> response = await _mediator.Send(request);
        
        return Ok(response);
    }

    [HttpPost("read-all-company-printers")]
    public async Task<IActionResult> GetAllPrinters()
    {
        Claim? companyClaim = HttpContext.User.FindFirst("Company");
        
        if (companyClaim is null)
        {
            throw new NullReferenceException("Company claim doesn't exist in HttpContext");
        }
        
        // Company scoping here comes only from the claim; needFields is passed as false, as in the
        // other read endpoints.
        RequestReadPrinterAllInner request = new RequestReadPrinterAllInner(
            Guid.Parse(companyClaim.Value), 
            needFields: false);
        
        BaseResponse<Aura.Monolith.API.Contract.Responses.ResponsePrinters>  response = await _mediator.Send(request);
        
        return Ok(response);
    }

    [HttpPost("read-by-id")]
    [Domain.Filters.SameCompanyPrinter(nameof(RequestReadPrinterById.Id))]
    public async Task<IActionResult> GetById(RequestReadPrinterById request)
    {
        RequestReadPrinterByIdInner requestInner =
            new RequestReadPrinterByIdInner(request, needFields: false);

        BaseResponse<Aura.Monolith.API.Contract.Responses.ResponsePrinter> response = await _mediator.Send(requestInner);
        
        return Ok(response);
    }

    [HttpPost("read-by-ids")]
    [Domain.Filters.SameCompanyPrinters(nameof(RequestReadPrintersByIds.Ids))]
    public async Task<IActionResult> Read(RequestReadPrintersByIds request)
    {
        RequestReadPrintersByIdsInner requestInner =
            new RequestReadPrintersByIdsInner(request, needFields: false);
        
        BaseResponse<Aura.Monolith.API.Contract.Responses.ResponsePrinters> response = await _mediator.Send(requestInner);
        
        return Ok(response);
    }

    [HttpPost("update-hard")]
    [Authorize(Roles = "CompanyAdmin")]
    [Domain.Filters.SameCompanyPrinter(nameof(RequestUpdatePrinterHard.Id))]
    public async Task<IActionResult> UpdatePrinterHard(RequestUpdatePrinterHard request)
    {
        BaseResponse<Aura.Monolith.API.Contract.Responses.ResponsePrinter> response = await _mediator.Send(request);

        return Ok(response);
    }
    
    [HttpPost("update-naming")]
    [Authorize(Roles = "CompanyAdmin")]
    [Domain.Filters.SameCompanyPrinter(nameof(RequestUpdatePrinterNaming.Id))]
    public async Task<IActionResult> UpdatePrinterNaming(RequestUpdatePrinterNaming request)
    {
        BaseResponse<Aura.Monolith.API.Contract.Responses.ResponsePrinter> response = await _mediator.Send(request);

        return Ok(response);
    }
    
    [HttpPost("read-paged")]
    public async Task<IActionResult> ReadPaged(RequestReadPrinterPage request)
    {
        BaseResponse<Aura.Monolith.API.Contract.Responses.ResponsePrinters> response = await _mediator.Send(request);

        return Ok(response);
    }
}
