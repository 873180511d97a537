/*
 * Exposes profile-setting updates as controller actions. Each action takes one request object
 * bound from the JSON body and passes it through the controller's _mediator to the handler
 * registered for that request type. No action reads or changes profile data itself; the handler
 * does the update and produces the value that comes back. Each action awaits that value and wraps
 * it in a 200 response, so the shape of every reply is set by the response type its request class
 * declares. The actions share no state beyond _mediator, and this code imposes no order on calling
 * them.
 */
using System.Threading.Tasks;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Aura.Monolith.API.Controllers.Settings;


public partial class ProfileController : ControllerBase
{
    
    
    /// <summary>
    /// The compiler infers the response type from the IRequest&lt;T&gt; that the request class
    /// implements, so changing that interface changes what this action returns without any edit
    /// here.
    /// </summary>
    public async Task<IActionResult> UpdateProfileFiberNormalMinSpeed([FromBody] RequestUpdateProfileFiberNormalMinSpeed request)
    {
        // MediatR picks the handler by the request's runtime type; if none is registered, Send
        // throws instead of returning, and a null request from an empty body is also rejected with
        // an exception.
        var result = await _mediator.Send(request);
        // Ok wraps the handler's value in a 200 result; an exception from the handler leaves the
        // action at the await, so a failed update never reaches this line.
        return Ok(result);
    }
    
    /// <summary>
    /// MinLimit uses a different request type from MinSpeed above, so the two values are dispatched
    /// independently even though the actions look identical.
    /// </summary>
    public async Task<IActionResult> UpdateProfileFiberNormalMinLimitSpeed([FromBody] RequestUpdateProfileFiberNormalMinLimitSpeed request)
    {
        // Send is called without a cancellation token, so the handler receives the default token
        // rather than the HTTP request's abort signal.
        var result = await _mediator.Send(request);
        return Ok(result);
    }
    
    
    /// <summary>
    /// This action and its two Finish siblings pass their values on unchecked, so nothing here
    /// keeps a finish minimum below its maximum.
    /// </summary>
    public async Task<IActionResult> UpdateProfileFiberFinishMaxSpeed([FromBody] RequestUpdateProfileFiberFinishMaxSpeed request)
    {
        var result = await _mediator.Send(request);
        return Ok(result);
    }
    
    public async Task<IActionResult> UpdateProfileFiberFinishMinSpeed([FromBody] RequestUpdateProfileFiberFinishMinSpeed request)
    {
        var result = await _mediator.Send(request);
        return Ok(result);
    }
    
    public async Task<IActionResult> UpdateProfileFiberFinishMinLimitSpeed([FromBody] RequestUpdateProfileFiberFinishMinLimitSpeed request)
    {
        var result = await _mediator.Send(request);
        return Ok(result);
    }

    /// <summary>
    /// As with every action in the class, the only thing that ties this endpoint to its setting is
    /// the request type in its parameter.
    /// </summary>
    public async Task<IActionResult> UpdateProfileOverrideCorrectionSegmentSpeed([FromBody] RequestUpdateProfileOverrideCorrectionSegmentSpeed request)
    {
        var result = await _mediator.Send(request);
        return Ok(result);
    }

    public async Task<IActionResult> UpdateProfileCorrectionMoveSpeed([FromBody] RequestUpdateProfileCorrectionMoveSpeed request)
    {
        var result = await _mediator.Send(request);
        return Ok(result);
    }
    /// <summary>
    /// Speed and feedrate for correction moves are separate requests, so a client changing both
    /// makes two calls, and they are not applied together by this code.
    /// </summary>
    public async Task<IActionResult> UpdateProfileCorrectionMoveFiberFeedrate([FromBody] RequestUpdateProfileCorrectionMoveFiberFeedrate request)
    {
        var result = await _mediator.Send(request);
        return Ok(result);
    }
    /// <summary>
    /// Radius and segment-length values are forwarded as sent; a zero or negative value is not
    /// caught in this action.
    /// </summary>
    public async Task<IActionResult> UpdateProfileFiberMinRadius([FromBody] RequestUpdateProfileFiberMinRadius request)
    {
        var result = await _mediator.Send(request);
        return Ok(result);
    }
    public async Task<IActionResult> UpdateProfileFiberMaxArcSegmentLength([FromBody] RequestUpdateProfileFiberMaxArcSegmentLength request)
    {
        var result = await _mediator.Send(request);
        return Ok(result);
    }
    /// <summary>
    /// Start, slow and tension lengths each have their own request, so updating several of them
    /// takes several calls with no shared transaction here.
    /// </summary>
    public async Task<IActionResult> UpdateProfileFiberStartLength([FromBody] RequestUpdateProfileFiberStartLength request)
    {
        var result = await _mediator.Send(request);
        return Ok(result);
    }
    public async Task<IActionResult> UpdateProfileFiberSlowLength([FromBody] RequestUpdateProfileFiberSlowLength request)
    {
        var result = await _mediator.Send(request);
        return Ok(result);
    }
    public async Task<IActionResult> UpdateProfileFiberTensionLength([FromBody] RequestUpdateProfileFiberTensionLength request)
    {
        var result = await _mediator.Send(request);
        return Ok(result);
    }
    public async Task<IActionResult> UpdateProfileFiberTensionFFeedrate([FromBody] RequestUpdateProfileFiberTensionFFeedrate request)
    {
        var result = await _mediator.Send(request);
        return Ok(result);
    }
    /// <summary>
    /// The fraction is forwarded unclamped; any range such as 0 to 1 is not enforced by this
    /// action.
    /// </summary>
    public async Task<IActionResult> UpdateProfileFiberTensionReleaseFraction([FromBody] RequestUpdateProfileFiberTensionReleaseFraction request)
    {
        var result = await _mediator.Send(request);
        return Ok(result);
    }
    public async Task<IActionResult> UpdateProfileFiberAfterCutExtrusionMultP([FromBody] RequestUpdateProfileFiberAfterCutExtrusionMultP request)
    {
        var result = await _mediator.Send(request);
        return Ok(result);
    }
    /// <summary>
    /// This action sends only the generate flag's request; the pattern values below are changed
    /// only through their own actions.
    /// </summary>
    public async Task<IActionResult> UpdateProfileGenerateFiberInfill([FromBody] RequestUpdateProfileGenerateFiberInfill request)
    {
        var result = await _mediator.Send(request);
        return Ok(result);
    }
    /// <summary>
    /// Selecting the infill type and setting per-pattern values are independent endpoints, so a
    /// density can be sent for a pattern that is not the selected type as far as this code is
    /// concerned.
    /// </summary>
    public async Task<IActionResult> UpdateProfileInfillFType([FromBody] RequestUpdateProfileInfillFType request)
    {
        var result = await _mediator.Send(request);
        return Ok(result);
    }
    public async Task<IActionResult> UpdateProfileInfillFRhombicFillDensity([FromBody] RequestUpdateProfileInfillFRhombicFillDensity request)
    {
        var result = await _mediator.Send(request);
        return Ok(result);
    }
    /// <summary>
    /// The first and second rib angles are updated through separate requests, so a client can leave
    /// them briefly inconsistent between its two calls.
    /// </summary>
    public async Task<IActionResult> UpdateProfileInfillFRhombicFirstRibAngle([FromBody] RequestUpdateProfileInfillFRhombicFirstRibAngle request)
    {
        var result = await _mediator.Send(request);
        return Ok(result);
    }
    public async Task<IActionResult> UpdateProfileInfillFRhombicSecondRibAngle([FromBody] RequestUpdateProfileInfillFRhombicSecondRibAngle request)
    {
        var result = await _mediator.Send(request);
        return Ok(result);
    }
    public async Task<IActionResult> UpdateProfileInfillFAnisogridFillDensity([FromBody] RequestUpdateProfileInfillFAnisogridFillDensity request)
    {
        var result = await _mediator.Send(request);
        return Ok(result);
    }
    public async Task<IActionResult> UpdateProfileInfillFAnisogridFillAngle([FromBody] RequestUpdateProfileInfillFAnisogridFillAngle request)
    {
        var result = await _mediator.Send(request);
        return Ok(result);
    }
    public async Task<IActionResult> UpdateProfileInfillFAnisogridRibsAngle([FromBody] RequestUpdateProfileInfillFAnisogridRibsAngle request)
    {
        var result = await _mediator.Send(request);
        return Ok(result);
    }
    public async Task<IActionResult> UpdateProfileInfillFIsogridFillDensity([FromBody] RequestUpdateProfileInfillFIsogridFillDensity request)
    {
        var result = await _mediator.Send(request);
        return Ok(result);
    }
    public async Task<IActionResult> UpdateProfileInfillFIsogridFillAngle([FromBody] RequestUpdateProfileInfillFIsogridFillAngle request)
    {
        var result = await _mediator.Send(request);
        return Ok(result);
    }
    public async Task<IActionResult> UpdateProfileInfillFTetragridFillDensity([FromBody] RequestUpdateProfileInfillFTetragridFillDensity request)
    {
        var result = await _mediator.Send(request);
        return Ok(result);
    }
    public async Task<IActionResult> UpdateProfileInfillFTetragridFillAngle([FromBody] RequestUpdateProfileInfillFTetragridFillAngle request)
    {
        var result = await _mediator.Send(request);
        return Ok(result);
    }
    public async Task<IActionResult> UpdateProfileInfillFTetragridRibsAngle([FromBody] RequestUpdateProfileInfillFTetragridRibsAngle request)
    {
        var result = await _mediator.Send(request);
        return Ok(result);
    }
    public async Task<IActionResult> UpdateProfileInfillFTetragridSideAngle([FromBody] RequestUpdateProfileInfillFTetragridSideAngle request)
    {
        var result = await _mediator.Send(request);
        return Ok(result);
    }
    /// <summary>
    /// The list-valued request reaches the handler as bound; an empty list is forwarded like any
    /// other value because the action never inspects the body.
    /// </summary>
    public async Task<IActionResult> UpdateProfileInfillFSolidAngleList([FromBody] RequestUpdateProfileInfillFSolidAngleList request)
    {
        var result = await _mediator.Send(request);
        return Ok(result);
    }
    public async Task<IActionResult> UpdateProfileInfillFAnisogridRibPlacement([FromBody] RequestUpdateProfileInfillFAnisogridRibPlacement request)
    {
        var result = await _mediator.Send(request);
        return Ok(result);
    }
    /// <summary>
    /// The perimeter flag and the counts that follow are separate requests, just as the infill flag
    /// is separate from its pattern values.
    /// </summary>
    public async Task<IActionResult> UpdateProfileGenerateFiberPerimeters([FromBody] RequestUpdateProfileGenerateFiberPerimeters request)
    {
        var result = await _mediator.Send(request);
        return Ok(result);
    }
    
    
    /// <summary>
    /// Inset counts are forwarded without any check for negative values or for how outer and inner
    /// counts relate.
    /// </summary>
    public async Task<IActionResult> UpdateProfileInsetFOuterCount([FromBody] RequestUpdateProfileInsetFOuterCount request)
    {
        var result = await _mediator.Send(request);
        return Ok(result);
    }
    public async Task<IActionResult> UpdateProfileInsetFInnerCount([FromBody] RequestUpdateProfileInsetFInnerCount request)
    {
        var result = await _mediator.Send(request);
        return Ok(result);
    }
    /// <summary>
    /// The WithFiber counts are separate requests from the outer and inner counts above, so
    /// changing one kind of count does not change the other here.
    /// </summary>
    public async Task<IActionResult> UpdateProfileInsetXPOuterWithFiberCount([FromBody] RequestUpdateProfileInsetXPOuterWithFiberCount request)
    {
        var result = await _mediator.Send(request);
        return Ok(result);
    }
    public async Task<IActionResult> UpdateProfileInsetXPInnerWithFiberCount([FromBody] RequestUpdateProfileInsetXPInnerWithFiberCount request)
    {
        var result = await _mediator.Send(request);
        return Ok(result);
    }
    public async Task<IActionResult> UpdateProfileInsetXFEW([FromBody] RequestUpdateProfileInsetXFEW request)
    {
        var result = await _mediator.Send(request);
        return Ok(result);
    }
    public async Task<IActionResult> UpdateProfileInsetXFExtrusionFPercent([FromBody] RequestUpdateProfileInsetXFExtrusionFPercent request)
    {
        var result = await _mediator.Send(request);
        return Ok(result);
    }
    public async Task<IActionResult> UpdateProfileInsetXFSpeedCoeff([FromBody] RequestUpdateProfileInsetXFSpeedCoeff request)
    {
        var result = await _mediator.Send(request);
        return Ok(result);
    }
    /// <summary>
    /// The minimum length goes straight to its handler; this action does not compare it with any
    /// other setting.
    /// </summary>
    public async Task<IActionResult> UpdateProfileMinimumPerimeterLength([FromBody] RequestUpdateProfileMinimumPerimeterLength request)
    {
        var result = await _mediator.Send(request);
        return Ok(result);
    }
    /// <summary>
    /// The skirt flag and its multiplier, distance and loop-count settings are four independent
    /// endpoints in the same forwarding pattern.
    /// </summary>
    public async Task<IActionResult> UpdateProfileGenerateSkirt([FromBody] RequestUpdateProfileGenerateSkirt request)
    {
        var result = await _mediator.Send(request);
        return Ok(result);
    }
    public async Task<IActionResult> UpdateProfileSkirtExtrusionMultP([FromBody] RequestUpdateProfileSkirtExtrusionMultP request)
    {
        var result = await _mediator.Send(request);
        return Ok(result);
    }
    public async Task<IActionResult> UpdateProfileSkirtDistance([FromBody] RequestUpdateProfileSkirtDistance request)
    {
        var result = await _mediator.Send(request);
        return Ok(result);
    }
    /// <summary>
    /// A loop count of zero is forwarded like any other value; whatever meaning zero has is decided
    /// by the handler.
    /// </summary>
    public async Task<IActionResult> UpdateProfileSkirtLoops([FromBody] RequestUpdateProfileSkirtLoops request)
    {
        var result = await _mediator.Send(request);
        return Ok(result);
    }
    public async Task<IActionResult> UpdateProfileInfillFSolidEW([FromBody] RequestUpdateProfileInfillFSolidEW request)
    {
        var result = await _mediator.Send(request);
        return Ok(result);
    }
    /// <summary>
    /// This is the last action in the file, and it follows the same forwarding pattern, so a new
    /// setting added here would need its own request type and a registered handler.
    /// </summary>
    public async Task<IActionResult> UpdateProfileInfillFSolidExtrusionFPercent([FromBody] RequestUpdateProfileInfillFSolidExtrusionFPercent request)
    {
        var result = await _mediator.Send(request);
        return Ok(result);
    }
    
}
