/*
 * Exposes per-user settings over HTTP: each authorized POST takes a request object from the body,
 * hands it to MediatR and returns the handler's result as 200 OK. The controller holds no logic,
 * so the handler registered for each request type decides both the read and every update.
 */
using Aura.Monolith.API.Contract.Requests.User;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Aura.Printing.API.Controllers;

/// <summary>
/// With ApiController, each request parameter binds from the JSON body, and an invalid model gets a
/// 400 before the action runs.
/// </summary>
[ApiController]
[Authorize]
[Route("api/user-setting")]
public class UserSettingController : ControllerBase
{
    #region Initialize

    /// <summary>
    /// This is the single dispatch point: the request's type alone selects the handler.
    /// </summary>
    private readonly IMediator _mediator;

    public UserSettingController(IMediator mediator)
    {
        _mediator = mediator;
    }

    #endregion

    /// <summary>
    /// Reading also uses POST, so the lookup criteria travel in the body rather than the URL.
    /// </summary>
    [HttpPost("read-by-user")]
    public async Task<IActionResult> ReadById(RequestReadUserSettingByUserId request)
    {
        var response = await _mediator.Send(request);

        return Ok(response);
    }
    
    /// <summary>
    /// Each update action repeats the read pattern and differs only in route and request type, so a
    /// new setting needs its own request type and handler.
    /// </summary>
    [HttpPost("update-machine-by-user")]
    public async Task<IActionResult> UpdateMachine(RequestUpdateUserSettingMachineByUserId request)
    {
        var response = await _mediator.Send(request);

        return Ok(response);
    }
    
    [HttpPost("update-guide-by-user")]
    public async Task<IActionResult> UpdateGuide(RequestUpdateUserSettingGuideByUserId request)
    {
        var response = await _mediator.Send(request);

        return Ok(response);
    }

    [HttpPost("update-operate-mode-by-user")]
    public async Task<IActionResult> UpdateMode(RequestUpdateUserSettingOperateModeByUserId request)
    {
        var response = await _mediator.Send(request);

        return Ok(response);
    }

    [HttpPost("update-language-by-user")]
    public async Task<IActionResult> UpdateLanguage(RequestUpdateUserSettingLanguageByUserId request)
    {
        var response = await _mediator.Send(request);

        return Ok(response);
    }
    
    [HttpPost("update-plastic-by-user")]
    public async Task<IActionResult> UpdatePlastic(RequestUpdateUserSettingPlasticByUserId request)
    {
        var response = await _mediator.Send(request);

        return Ok(response);
    }
    
    [HttpPost("update-composite-by-user")]
    public async Task<IActionResult> UpdateComposite(RequestUpdateUserSettingCompositeByUserId request)
    {
        var response = await _mediator.Send(request);

        return Ok(response);
    }
    
    [HttpPost("update-undo-by-user")]
    public async Task<IActionResult> UpdateUndo(RequestUpdateUserSettingUndoByUserId request)
    {
        var response = await _mediator.Send(request);

        return Ok(response);
    }
    
    /// <summary>
    /// The route string and request type must stay paired, since the type alone decides which
    /// handler MediatR invokes.
    /// </summary>
    [HttpPost("update-redo-by-user")]
    public async Task<IActionResult> UpdateRedo(RequestUpdateUserSettingRedoByUserId request)
    {
        var response = await _mediator.Send(request);

        return Ok(response);
    }
}
