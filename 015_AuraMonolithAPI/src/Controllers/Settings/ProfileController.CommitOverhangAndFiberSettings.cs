/*
 * Exposes one async action per profile setting, covering overhang, inset, fiber and infill values
 * plus the profile's name and universal flag. Each action reads only the Id from its
 * RequestCommitSettings argument, wraps it in a request type made for that one setting, and sends
 * it through the controller's shared _mediator. The handler that MediatR matches to that request
 * type does the committing and builds the response, which the action passes back unchanged inside
 * a 200 result. The actions share nothing but _mediator, keep no state and need no call order, so
 * any of them can be called on its own.
 */
using System.Threading.Tasks;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings;
using Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsCommitProfile;
using MediatR;
using Microsoft.AspNetCore.Mvc;

namespace Aura.Monolith.API.Controllers.Settings
{
    public partial class ProfileController : ControllerBase
    {
        /// <summary>
        /// Every action in this file has this shape. It reads request.Id, builds the setting's own
        /// request, awaits Send and wraps the result in Ok. A null request throws a
        /// NullReferenceException on request.Id before anything is sent.
        /// </summary>
        public async Task<IActionResult> CommitProfileOverhangInsetPFlowMultiplier(RequestCommitSettings request)
        {
            // Only Id is read from the argument, so any other members RequestCommitSettings
            // carries are ignored. The request type alone decides which handler runs. Send is
            // called with its default cancellation token.
            var response = await _mediator.Send(new RequestCommitProfileOverhangInsetPFlowMultiplier(request.Id));
            // Ok wraps whatever the handler returned without looking at it, so the status is 200
            // whenever Send completes. Only an exception thrown from Send leaves this method
            // another way.
            return Ok(response);
        }

        /// <summary>
        /// Differs from the action above only in the request type, so the same Id reaches a
        /// different handler.
        /// </summary>
        public async Task<IActionResult> CommitProfileOverhangInsetPSpeed(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileOverhangInsetPSpeed(request.Id));
            return Ok(response);
        }

        /// <summary>
        /// Starts the overhang infill group of six actions. All of them forward the same Id and
        /// differ only in the request type sent.
        /// </summary>
        public async Task<IActionResult> CommitProfileGenerateOverhangInfill(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileGenerateOverhangInfill(request.Id));
            return Ok(response);
        }

        /// <summary>
        /// Sends RequestCommitProfileOverhangInfillTemperatureShift. The handler alone decides how
        /// the shift is validated or applied.
        /// </summary>
        public async Task<IActionResult> CommitProfileOverhangInfillTemperatureShift(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileOverhangInfillTemperatureShift(request.Id));
            return Ok(response);
        }

        public async Task<IActionResult> CommitProfileOverhangInfillPExtrusionMult(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileOverhangInfillPExtrusionMult(request.Id));
            return Ok(response);
        }

        public async Task<IActionResult> CommitProfileOverhangInfillPSpeed(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileOverhangInfillPSpeed(request.Id));
            return Ok(response);
        }

        /// <summary>
        /// The fan-speed action and the override action below are separate requests, so committing
        /// one does not commit the other through this controller.
        /// </summary>
        public async Task<IActionResult> CommitProfileOverhangInfillPFanSpeed(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileOverhangInfillPFanSpeed(request.Id));
            return Ok(response);
        }

        public async Task<IActionResult> CommitProfileOverhangInfillPOverrideFanSpeed(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileOverhangInfillPOverrideFanSpeed(request.Id));
            return Ok(response);
        }

        /// <summary>
        /// Starts the InsetX group of four actions, which follow the same Id-only pattern as the
        /// overhang actions.
        /// </summary>
        public async Task<IActionResult> CommitProfileInsetXPExtrusionMultP(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileInsetXPExtrusionMultP(request.Id));
            return Ok(response);
        }

        public async Task<IActionResult> CommitProfileInsetXPEWCoeff(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileInsetXPEWCoeff(request.Id));
            return Ok(response);
        }

        /// <summary>
        /// Count is committed through its own request like every other setting. Any range check on
        /// the count belongs to its handler, because none happens here.
        /// </summary>
        public async Task<IActionResult> CommitProfileInsetXPCount(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileInsetXPCount(request.Id));
            return Ok(response);
        }

        public async Task<IActionResult> CommitProfileInsetXPSpeed(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileInsetXPSpeed(request.Id));
            return Ok(response);
        }

        /// <summary>
        /// Name and IsUniversal apply to the profile as a whole, yet they use the same
        /// RequestCommitSettings argument and the same Id-only dispatch as the per-setting actions.
        /// </summary>
        public async Task<IActionResult> CommitProfileName(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileName(request.Id));
            return Ok(response);
        }

        public async Task<IActionResult> CommitProfileIsUniversal(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileIsUniversal(request.Id));
            return Ok(response);
        }

        /// <summary>
        /// Starts the fiber settings. Each fiber value, including this flag, gets its own request
        /// type, so the values are committed one at a time and never in a batch.
        /// </summary>
        public async Task<IActionResult> CommitProfileFiberDoZHopAfterCut(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileFiberDoZHopAfterCut(request.Id));
            return Ok(response);
        }

        /// <summary>
        /// Sends RequestCommitProfileFiberPrintOrder with the same Id-only pattern.
        /// </summary>
        public async Task<IActionResult> CommitProfileFiberPrintOrder(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileFiberPrintOrder(request.Id));
            return Ok(response);
        }

        /// <summary>
        /// Starts nine speed actions covering the Start, Normal and Finish stages, each with Max,
        /// Min and MinLimit. They are independent calls, so nothing here checks that Min stays
        /// below Max.
        /// </summary>
        public async Task<IActionResult> CommitProfileFiberStartMaxSpeed(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileFiberStartMaxSpeed(request.Id));
            return Ok(response);
        }

        public async Task<IActionResult> CommitProfileFiberStartMinSpeed(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileFiberStartMinSpeed(request.Id));
            return Ok(response);
        }

        public async Task<IActionResult> CommitProfileFiberStartMinLimitSpeed(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileFiberStartMinLimitSpeed(request.Id));
            return Ok(response);
        }

        /// <summary>
        /// Normal stage of the speed group, a mirror of the Start actions above.
        /// </summary>
        public async Task<IActionResult> CommitProfileFiberNormalMaxSpeed(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileFiberNormalMaxSpeed(request.Id));
            return Ok(response);
        }

        public async Task<IActionResult> CommitProfileFiberNormalMinSpeed(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileFiberNormalMinSpeed(request.Id));
            return Ok(response);
        }

        public async Task<IActionResult> CommitProfileFiberNormalMinLimitSpeed(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileFiberNormalMinLimitSpeed(request.Id));
            return Ok(response);
        }

        /// <summary>
        /// Finish stage of the speed group, the last three of the nine.
        /// </summary>
        public async Task<IActionResult> CommitProfileFiberFinishMaxSpeed(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileFiberFinishMaxSpeed(request.Id));
            return Ok(response);
        }

        public async Task<IActionResult> CommitProfileFiberFinishMinSpeed(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileFiberFinishMinSpeed(request.Id));
            return Ok(response);
        }

        public async Task<IActionResult> CommitProfileFiberFinishMinLimitSpeed(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileFiberFinishMinLimitSpeed(request.Id));
            return Ok(response);
        }

        /// <summary>
        /// The correction-segment override and the two CorrectionMove values below are committed
        /// separately, each through its own request.
        /// </summary>
        public async Task<IActionResult> CommitProfileOverrideCorrectionSegmentSpeed(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileOverrideCorrectionSegmentSpeed(request.Id));
            return Ok(response);
        }

        public async Task<IActionResult> CommitProfileCorrectionMoveSpeed(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileCorrectionMoveSpeed(request.Id));
            return Ok(response);
        }

        public async Task<IActionResult> CommitProfileCorrectionMoveFiberFeedrate(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileCorrectionMoveFiberFeedrate(request.Id));
            return Ok(response);
        }

        /// <summary>
        /// Sends RequestCommitProfileFiberMinRadius. Geometry values such as this radius and the
        /// arc segment length go through the same plain Id forwarding as the speeds.
        /// </summary>
        public async Task<IActionResult> CommitProfileFiberMinRadius(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileFiberMinRadius(request.Id));
            return Ok(response);
        }

        public async Task<IActionResult> CommitProfileFiberMaxArcSegmentLength(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileFiberMaxArcSegmentLength(request.Id));
            return Ok(response);
        }

        /// <summary>
        /// Each of the Start, Slow and Tension lengths is its own request, so a client that changes
        /// several of them makes one call per value.
        /// </summary>
        public async Task<IActionResult> CommitProfileFiberStartLength(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileFiberStartLength(request.Id));
            return Ok(response);
        }

        public async Task<IActionResult> CommitProfileFiberSlowLength(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileFiberSlowLength(request.Id));
            return Ok(response);
        }

        public async Task<IActionResult> CommitProfileFiberTensionLength(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileFiberTensionLength(request.Id));
            return Ok(response);
        }

        /// <summary>
        /// Sends RequestCommitProfileFiberTensionFFeedrate. The feedrate and the release fraction
        /// below are committed independently of the tension length.
        /// </summary>
        public async Task<IActionResult> CommitProfileFiberTensionFFeedrate(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileFiberTensionFFeedrate(request.Id));
            return Ok(response);
        }

        public async Task<IActionResult> CommitProfileFiberTensionReleaseFraction(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileFiberTensionReleaseFraction(request.Id));
            return Ok(response);
        }

        /// <summary>
        /// Sends RequestCommitProfileFiberAfterCutExtrusionMultP, the last fiber value before the
        /// fiber infill actions.
        /// </summary>
        public async Task<IActionResult> CommitProfileFiberAfterCutExtrusionMultP(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileFiberAfterCutExtrusionMultP(request.Id));
            return Ok(response);
        }

        /// <summary>
        /// GenerateFiberInfill and the InfillF actions after it form their own group. This action
        /// sends only its flag's request and commits none of the related infill values.
        /// </summary>
        public async Task<IActionResult> CommitProfileGenerateFiberInfill(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileGenerateFiberInfill(request.Id));
            return Ok(response);
        }

        /// <summary>
        /// InfillFType is committed apart from the density and angle values that follow, so a
        /// client may commit a type without its matching parameters, or the reverse.
        /// </summary>
        public async Task<IActionResult> CommitProfileInfillFType(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileInfillFType(request.Id));
            return Ok(response);
        }

        public async Task<IActionResult> CommitProfileInfillFRhombicFillDensity(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileInfillFRhombicFillDensity(request.Id));
            return Ok(response);
        }

        /// <summary>
        /// The first and second rib angles are separate requests, so each angle is committed on its
        /// own.
        /// </summary>
        public async Task<IActionResult> CommitProfileInfillFRhombicFirstRibAngle(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileInfillFRhombicFirstRibAngle(request.Id));
            return Ok(response);
        }

        public async Task<IActionResult> CommitProfileInfillFRhombicSecondRibAngle(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileInfillFRhombicSecondRibAngle(request.Id));
            return Ok(response);
        }

        /// <summary>
        /// Last action in the file. It sends RequestCommitProfileInfillFAnisogridFillDensity, which
        /// is separate from the rhombic fill density request even though both are densities.
        /// </summary>
        public async Task<IActionResult> CommitProfileInfillFAnisogridFillDensity(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileInfillFAnisogridFillDensity(request.Id));
            return Ok(response);
        }
    }
}
