/*
 * Exposes one controller action for each profile setting in a group of support and wipe-tower
 * settings, and each action turns a commit request into its own mediator command. Every action
 * reads only the Id from the shared RequestCommitSettings body and wraps it in a request type for
 * that one setting. It passes that request to the _mediator field, which is declared in another
 * part of this partial class. The handler's result goes back inside Ok without being inspected, so
 * success or failure is carried by the response object.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings;
using Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsCommitProfile;
using MediatR;
using Microsoft.AspNetCore.Mvc;

namespace Aura.Monolith.API.Controllers.Settings;

public partial class ProfileController : ControllerBase
{
    /// <summary>
    /// The response type is inferred from the command's IRequest declaration, so Send needs no
    /// explicit generic argument here; any other field of the incoming body is ignored.
    /// </summary>
    public async Task<IActionResult> CommitProfileClassicSupportExpansion(
        RequestCommitSettings request)
    {
        var response =
            await _mediator.Send(new RequestCommitProfileClassicSupportExpansion(request.Id));
        return Ok(response);
    }

    public async Task<IActionResult> CommitProfileSelfSupportDistanceCoeff(
        RequestCommitSettings request)
    {
        var response =
            await _mediator.Send(new RequestCommitProfileSelfSupportDistanceCoeff(request.Id));
        return Ok(response);
    }

    public async Task<IActionResult> CommitProfileGenerateInternalSupport(
        RequestCommitSettings request)
    {
        var response =
            await _mediator.Send(new RequestCommitProfileGenerateInternalSupport(request.Id));
        return Ok(response);
    }

    public async Task<IActionResult> CommitProfileGenerateWipeTower(
        RequestCommitSettings request)
    {
        var response =
            await _mediator.Send(new RequestCommitProfileGenerateWipeTower(request.Id));
        return Ok(response);
    }

    /// <summary>
    /// Each axis of the position has its own command, so committing both X and Y takes two separate
    /// calls.
    /// </summary>
    public async Task<IActionResult> CommitProfileWipeTowerPosX(RequestCommitSettings request)
    {
        var response =
            await _mediator.Send(new RequestCommitProfileWipeTowerPosX(request.Id));
        return Ok(response);
    }

    public async Task<IActionResult> CommitProfileWipeTowerPosY(RequestCommitSettings request)
    {
        var response =
            await _mediator.Send(new RequestCommitProfileWipeTowerPosY(request.Id));
        return Ok(response);
    }

    public async Task<IActionResult> CommitProfileWipeTowerWidth(RequestCommitSettings request)
    {
        var response =
            await _mediator.Send(new RequestCommitProfileWipeTowerWidth(request.Id));
        return Ok(response);
    }

    public async Task<IActionResult> CommitProfileWipeTowerLength(RequestCommitSettings request)
    {
        var response =
            await _mediator.Send(new RequestCommitProfileWipeTowerLength(request.Id));
        return Ok(response);
    }

    public async Task<IActionResult> CommitProfileWipeTowerLoopsCount(
        RequestCommitSettings request)
    {
        var response =
            await _mediator.Send(new RequestCommitProfileWipeTowerLoopsCount(request.Id));
        return Ok(response);
    }

    /// <summary>
    /// Brim loops use a command distinct from the plain loops count above, so sending the wrong one
    /// commits the other setting.
    /// </summary>
    public async Task<IActionResult> CommitProfileWipeTowerBrimLoopsCount(
        RequestCommitSettings request)
    {
        var response =
            await _mediator.Send(new RequestCommitProfileWipeTowerBrimLoopsCount(request.Id));
        return Ok(response);
    }
}
