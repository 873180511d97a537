/*
 * Serves read-only statistics over HTTP. Each POST action under api/stat binds a request object
 * from the body, sends it through MediatR to the handler registered for that request type, and
 * returns the handler's BaseResponse in a 200 result. Every action also carries a filter
 * attribute, which runs before the action body and is given the name of the request property that
 * holds the targeted id.
 */
using MediatR;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.CompanyStat;
using Aura.Monolith.API.Contract.Requests.UserStat;
using Aura.Monolith.API.Contract.Requests.PrinterStat;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Aura.Printing.API.Controllers;

/// <summary>
/// Every action requires an authenticated caller in the ConnectUser role. ApiController binds
/// complex parameters from the body and rejects invalid models with 400 before any action runs.
/// </summary>
[Authorize(Roles = "ConnectUser")]
[ApiController]
[Route("api/stat")]
public class StatController : ControllerBase
{
    /// <summary>
    /// The injected mediator is the controller's only state, so all lookup and aggregation happen
    /// in the handlers.
    /// </summary>
    private readonly IMediator _mediator;

    public StatController(IMediator mediator)
    {
        _mediator = mediator;
    }

    /// <summary>
    /// The filter receives the property name through nameof, so renaming UserId on the request
    /// keeps the filter pointing at it.
    /// </summary>
    [HttpPost("read-user-stat-by-user-id")]
    [Domain.Filters.SameCompanyUserStat(nameof(RequestReadUserStatByUserId.UserId))]
    public async Task<IActionResult> ReadUserStatById(RequestReadUserStatByUserId request)
    {
        // The declared type must match the response type the request is declared to produce, or
        // this line does not compile.
        BaseResponse<Aura.Monolith.API.Contract.Responses.ResponseUserStat> response = await _mediator.Send(request);
        
        // Ok always yields HTTP 200, so any outcome detail travels inside the BaseResponse body.
        return Ok(response);
    }

    /// <summary>
    /// Unlike the single-id actions, this filter is pointed at the Ids collection rather than one
    /// id.
    /// </summary>
    [HttpPost("read-user-stat-by-user-ids")]
    [Domain.Filters.SameCompanyUsers(nameof(RequestReadUserStatByUserIds.Ids))]
    public async Task<IActionResult> ReadUserStatByIds(RequestReadUserStatByUserIds request)
    {
        BaseResponse<Aura.Monolith.API.Contract.Responses.ResponseUserStats> response = await _mediator.Send(request);
        
        return Ok(response);
    }

    [HttpPost("read-company-stat-by-company-id")]
    [Domain.Filters.SameCompanyCompanyStat(nameof(RequestReadCompanyStatById.CompanyId))]
    public async Task<IActionResult> ReadCompanyStatById(RequestReadCompanyStatById request)
    {
        BaseResponse<Aura.Monolith.API.Contract.Responses.ResponseCompanyStat> response = await _mediator.Send(request);
        
        return Ok(response);
    }

    [HttpPost("read-printer-stat-by-printer-id")]
    [Domain.Filters.SameCompanyPrinterStat(nameof(RequestReadPrinterStatByPrinterId.PrinterId))]
    public async Task<IActionResult> ReadPrinterStatById(RequestReadPrinterStatByPrinterId request)
    {
        BaseResponse<Aura.Monolith.API.Contract.Responses.ResponsePrinterStat> response = await _mediator.Send(request);
        
        return Ok(response);
    }

    /// <summary>
    /// Reuses the printer filter from the action above, since this request type also exposes
    /// PrinterId.
    /// </summary>
    [HttpPost("read-material-consumption-printer-stat-by-printer-id")]
    [Domain.Filters.SameCompanyPrinterStat(nameof(RequestReadMaterialConsumptionPrinterStatByPrinterId.PrinterId))]
    public async Task<IActionResult> ReadMaterialConsumptionPrinterStatByPrinterId(RequestReadMaterialConsumptionPrinterStatByPrinterId request)
    {
        BaseResponse<Aura.Monolith.API.Contract.Responses.ResponseMaterialConsumptionPrinterStats> response = await _mediator.Send(request);
        
        return Ok(response);
    }

    [HttpPost("read-material-consumption-company-stat-by-company-id")]
    [Domain.Filters.SameCompanyCompanyStat(nameof(RequestMaterialConsumptionCompanyStatByCompanyId.CompanyId))]
    public async Task<IActionResult> ReadMaterialConsumptionCompanyStatByCompanyId(RequestMaterialConsumptionCompanyStatByCompanyId request)
    {
        BaseResponse<Aura.Monolith.API.Contract.Responses.ResponseMaterialConsumptionCompanyStats> response = await _mediator.Send(request);
        
        return Ok(response);
    }

    /// <summary>
    /// The company filter is reused here with this request type's own CompanyId property.
    /// </summary>
    [HttpPost("read-total-print-time-by-week-day-by-company-id")]
    [Domain.Filters.SameCompanyCompanyStat(nameof(RequestReadTotalPrintTimeByWeekDayCompanyStatByCompanyId.CompanyId))]
    public async Task<IActionResult> ReadTotalPrintTimeByWeekDayByCompanyId(RequestReadTotalPrintTimeByWeekDayCompanyStatByCompanyId request)
    {
        // As in the other actions, the handler's result is returned unchanged.
        BaseResponse<Aura.Monolith.API.Contract.Responses.ResponseTotalPrintTimeByWeekDayCompanyStat> response = await _mediator.Send(request);
        
        return Ok(response);
    }
}
