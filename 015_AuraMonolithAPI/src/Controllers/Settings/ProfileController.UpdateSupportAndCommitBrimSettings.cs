/*
 * Exposes profile-setting changes as controller actions that each pass their work to MediatR and
 * return the result in a 200 OK. Update actions send the model-bound request object on unchanged,
 * so the request's type alone selects the handler and carries the new value. Commit actions accept
 * the shared RequestCommitSettings, read only its Id and wrap it in a commit request specific to
 * one setting, so one input shape serves every commit. No action keeps state of its own: all use
 * the _mediator field of the partial ProfileController and await a single Send before returning.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings;
using Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsCommitProfile;
using Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;
using MediatR;
using Microsoft.AspNetCore.Mvc;

namespace Aura.Monolith.API.Controllers.Settings;

public partial class ProfileController : ControllerBase
{
    /// <summary>
    /// MediatR picks the handler from the request's runtime type, so renaming or merging request
    /// classes changes which handler runs; this action inspects nothing in the request itself.
    /// </summary>
    public async Task<IActionResult> UpdateProfileInfillFSolidSpeedCoeff(
        RequestUpdateProfileInfillFSolidSpeedCoeff request)
    {
        // Because of the await, the action finishes only after the handler does; an exception
        // thrown by the handler leaves this method before Ok is reached.
        var response = await _mediator.Send(request);
        // Ok gives status 200 whatever the response contains, so a failed update can only show up
        // inside the response object or as an exception.
        return Ok(response);
    }

    public async Task<IActionResult> UpdateProfileInfillFSolidMinSegmentLength(
        RequestUpdateProfileInfillFSolidMinSegmentLength request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    public async Task<IActionResult> UpdateProfileInfillFSolidExtendIntoPerimeters(
        RequestUpdateProfileInfillFSolidExtendIntoPerimeters request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }
    
    /// <summary>
    /// Nothing here checks the count, so the range of accepted values, including zero or negative
    /// counts, is whatever the handler allows.
    /// </summary>
    public async Task<IActionResult> UpdateProfileInfillSBottomTopLayerCount(
        RequestUpdateProfileInfillSBottomTopLayerCount request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    public async Task<IActionResult> UpdateProfileInfillPSolidDoThinLayersOnTop(
        RequestUpdateProfileInfillPSolidDoThinLayersOnTop request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    /// <summary>
    /// The support group starts here; as with the infill actions above, each update request type
    /// goes to its own handler through Send.
    /// </summary>
    public async Task<IActionResult> UpdateProfileGenerateSupport(
        RequestUpdateProfileGenerateSupport request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    public async Task<IActionResult> UpdateProfileSupportExtrusionMultP(
        RequestUpdateProfileSupportExtrusionMultP request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    public async Task<IActionResult> UpdateProfileSupportEWCoeff(
        RequestUpdateProfileSupportEWCoeff request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    public async Task<IActionResult> UpdateProfileSupportFillType(
        RequestUpdateProfileSupportFillType request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    /// <summary>
    /// The density value reaches the handler exactly as bound from the request, with no clamping or
    /// conversion in the controller.
    /// </summary>
    public async Task<IActionResult> UpdateProfileSupportFillDensity(
        RequestUpdateProfileSupportFillDensity request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    public async Task<IActionResult> UpdateProfileClassicSupportBaseFillAngle(
        RequestUpdateProfileClassicSupportBaseFillAngle request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    public async Task<IActionResult> UpdateProfileSupportShellLoopsCount(
        RequestUpdateProfileSupportShellLoopsCount request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    public async Task<IActionResult> UpdateProfileSupportSpeed(
        RequestUpdateProfileSupportSpeed request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    /// <summary>
    /// The air-gap and distance actions from here on each send their own request, so changing two
    /// related values takes two calls and two handler runs.
    /// </summary>
    public async Task<IActionResult> UpdateProfileSupportDoAirgaps(
        RequestUpdateProfileSupportDoAirgaps request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    public async Task<IActionResult> UpdateProfileSupportAirGapTop(
        RequestUpdateProfileSupportAirGapTop request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    public async Task<IActionResult> UpdateProfileSupportAirGapBottom(
        RequestUpdateProfileSupportAirGapBottom request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    public async Task<IActionResult> UpdateProfileClassicSupportXYDistance(
        RequestUpdateProfileClassicSupportXYDistance request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    public async Task<IActionResult> UpdateProfileClassicSupportExpansion(
        RequestUpdateProfileClassicSupportExpansion request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    public async Task<IActionResult> UpdateProfileSelfSupportDistanceCoeff(
        RequestUpdateProfileSelfSupportDistanceCoeff request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    public async Task<IActionResult> UpdateProfileGenerateInternalSupport(
        RequestUpdateProfileGenerateInternalSupport request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    /// <summary>
    /// The wipe tower actions follow the same pass-through pattern; position, size and loop counts
    /// are each sent as separate requests.
    /// </summary>
    public async Task<IActionResult> UpdateProfileGenerateWipeTower(
        RequestUpdateProfileGenerateWipeTower request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    /// <summary>
    /// X and Y positions are sent by separate actions, so moving the tower on both axes takes two
    /// calls.
    /// </summary>
    public async Task<IActionResult> UpdateProfileWipeTowerPosX(
        RequestUpdateProfileWipeTowerPosX request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    public async Task<IActionResult> UpdateProfileWipeTowerPosY(
        RequestUpdateProfileWipeTowerPosY request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    public async Task<IActionResult> UpdateProfileWipeTowerWidth(
        RequestUpdateProfileWipeTowerWidth request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    public async Task<IActionResult> UpdateProfileWipeTowerLength(
        RequestUpdateProfileWipeTowerLength request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    public async Task<IActionResult> UpdateProfileWipeTowerLoopsCount(
        RequestUpdateProfileWipeTowerLoopsCount request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    public async Task<IActionResult> UpdateProfileWipeTowerBrimLoopsCount(
        RequestUpdateProfileWipeTowerBrimLoopsCount request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    /// <summary>
    /// Commit actions differ from updates: the bound body only carries an Id, and the concrete
    /// commit request is built here, so Id 42 becomes RequestCommitProfileGenerateBrim(42).
    /// </summary>
    public async Task<IActionResult> CommitProfileGenerateBrim(RequestCommitSettings request)
    {
        // Only Id is passed on; any other data in the incoming request never reaches the handler.
        var response = await _mediator.Send(new RequestCommitProfileGenerateBrim(request.Id));
        return Ok(response);
    }

    public async Task<IActionResult> CommitProfileGenerateBrimInHoles(
        RequestCommitSettings request)
    {
        // This takes the same RequestCommitSettings input as the brim commit above; which setting
        // gets committed is fixed by the action called, not by the body.
        var response = await _mediator.Send(new RequestCommitProfileGenerateBrimInHoles(request.Id));
        return Ok(response);
    }

    public async Task<IActionResult> CommitProfileBrimEWCoeff(
        RequestCommitSettings request)
    {
        var response = await _mediator.Send(new RequestCommitProfileBrimEWCoeff(request.Id));
        return Ok(response);
    }
    
    public async Task<IActionResult> CommitProfileBrimExtrusionMultP(
        RequestCommitSettings request)
    {
        var response = await _mediator.Send(new RequestCommitProfileBrimExtrusionMultP(request.Id));
        return Ok(response);
    }

    /// <summary>
    /// Traced example: a body with Id 7 leads to Send(new RequestCommitProfileBrimLoops(7)), and
    /// the handler's response is returned unchanged in the 200 body.
    /// </summary>
    public async Task<IActionResult> CommitProfileBrimLoops(
        RequestCommitSettings request)
    {
        var response = await _mediator.Send(new RequestCommitProfileBrimLoops(request.Id));
        return Ok(response);
    }

    public async Task<IActionResult> CommitProfileBrimDistanceToPart(
        RequestCommitSettings request)
    {
        var response = await _mediator.Send(new RequestCommitProfileBrimDistanceToPart(request.Id));
        return Ok(response);
    }
    
    /// <summary>
    /// The infill commits below use the same Id wrapping; if request were null, reading request.Id
    /// would throw before anything was sent.
    /// </summary>
    public async Task<IActionResult> CommitProfileInfillFCellularEW(
        RequestCommitSettings request)
    {
        var response = await _mediator.Send(new RequestCommitProfileInfillFCellularEW(request.Id));
        return Ok(response);
    }
    
    public async Task<IActionResult> CommitProfileInfillFCellularExtrusionFPercent(
        RequestCommitSettings request)
    {
        // Send hands back the handler's response as it is, and Ok puts that same object in the
        // body without changing it.
        var response =
            await _mediator.Send(new RequestCommitProfileInfillFCellularExtrusionFPercent(request.Id));
        return Ok(response);
    }

    public async Task<IActionResult> CommitProfileInfillFCellularSpeedCoeff(
        RequestCommitSettings request)
    {
        var response =
            await _mediator.Send(new RequestCommitProfileInfillFCellularSpeedCoeff(request.Id));
        return Ok(response);
    }
    
    public async Task<IActionResult> CommitProfileInfillFCellularMinSegmentLength(
        RequestCommitSettings request)
    {
        var response =
            await _mediator.Send(new RequestCommitProfileInfillFCellularMinSegmentLength(request.Id));
        return Ok(response);
    }

    public async Task<IActionResult> CommitProfileInfillFCellularExtendIntoPerimeters(
        RequestCommitSettings request)
    {
        var response =
            await _mediator.Send(new RequestCommitProfileInfillFCellularExtendIntoPerimeters(request.Id));
        return Ok(response);
    }

    /// <summary>
    /// The PCellular commits mirror the FCellular ones above, but each builds its own request type,
    /// so each reaches a separate handler even where the setting names match.
    /// </summary>
    public async Task<IActionResult> CommitProfileInfillPCellularExtrusionMultP(
        RequestCommitSettings request)
    {
        var response =
            await _mediator.Send(new RequestCommitProfileInfillPCellularExtrusionMultP(request.Id));
        return Ok(response);
    }

    public async Task<IActionResult> CommitProfileInfillPCellularEWCoeff(
        RequestCommitSettings request)
    {
        var response =
            await _mediator.Send(new RequestCommitProfileInfillPCellularEWCoeff(request.Id));
        return Ok(response);
    }

    public async Task<IActionResult> CommitProfileInfillPCellularFillType(
        RequestCommitSettings request)
    {
        var response =
            await _mediator.Send(new RequestCommitProfileInfillPCellularFillType(request.Id));
        return Ok(response);
    }

    /// <summary>
    /// Only the Id is sent to the handler; this action does not take a density value to commit.
    /// </summary>
    public async Task<IActionResult> CommitProfileInfillPCellularFillDensity(
        RequestCommitSettings request)
    {
        var response =
            await _mediator.Send(new RequestCommitProfileInfillPCellularFillDensity(request.Id));
        return Ok(response);
    }
    
    public async Task<IActionResult> CommitProfileInfillPCellularFillAngle(
        RequestCommitSettings request)
    {
        var response =
            await _mediator.Send(new RequestCommitProfileInfillPCellularFillAngle(request.Id));
        return Ok(response);
    }

    /// <summary>
    /// FillAngleStep is committed apart from FillAngle; committing one sends no request for the
    /// other.
    /// </summary>
    public async Task<IActionResult> CommitProfileInfillPCellularFillAngleStep(
        RequestCommitSettings request)
    {
        var response =
            await _mediator.Send(new RequestCommitProfileInfillPCellularFillAngleStep(request.Id));
        return Ok(response);
    }
    
    public async Task<IActionResult> CommitProfileInfillPCellularSpeed(
        RequestCommitSettings request)
    {
        // This is the last commit action and follows the same pattern: build a request from the
        // Id, await Send once, and return the response.
        var response =
            await _mediator.Send(new RequestCommitProfileInfillPCellularSpeed(request.Id));
        return Ok(response);
    }
}
