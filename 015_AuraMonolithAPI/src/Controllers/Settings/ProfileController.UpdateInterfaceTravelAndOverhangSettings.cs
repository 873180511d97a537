/*
 * Each action forwards one profile setting update to MediatR and returns what comes back. It hands
 * its typed request object unchanged to the mediator and wraps the BaseResponse it gets in an HTTP
 * 200 result. The actions keep no logic or state of their own; the only shared member they use is
 * the _mediator field. MediatR picks the handler from the request's runtime type, so each request
 * class needs its own registered handler. No action here checks the request or the response, so
 * validation and failure reporting rest with the handlers and the BaseResponse they build. The
 * actions are independent of each other and need no particular order of calls.
 */
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
using Microsoft.AspNetCore.Mvc;
using Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

namespace Aura.Monolith.API.Controllers.Settings
{
    public partial class ProfileController : ControllerBase
    {
        /// <summary>
        /// The request object is the only data this action passes on, so everything the handler
        /// needs to apply the shell loop count has to be inside it.
        /// </summary>
        public async Task<IActionResult> UpdateProfileSupportInterfaceShellLoopsCount(RequestUpdateProfileSupportInterfaceShellLoopsCount request)
        {
            // The generic argument fixes the result type, so the request type must be a MediatR
            // request that yields BaseResponse or this call does not compile. The await holds the
            // action until the handler finishes, and an exception thrown by the handler propagates
            // out of the action without reaching Ok.
            var response = await _mediator.Send<BaseResponse>(request);
            // Ok is used whatever the handler put into the BaseResponse, so the client gets status
            // 200 in every case that returns normally and must read the body to tell the outcome.
            return Ok(response);
        }

        /// <summary>
        /// Same forwarding as the shell loops action above; only the request type differs, and that
        /// type alone decides which handler runs, so renaming or merging request classes changes
        /// the routing to handlers.
        /// </summary>
        public async Task<IActionResult> UpdateProfileSupportInterfaceEWCoeff(RequestUpdateProfileSupportInterfaceEWCoeff request)
        {
            var response = await _mediator.Send<BaseResponse>(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateProfileSupportInterfaceFillDensity(RequestUpdateProfileSupportInterfaceFillDensity request)
        {
            var response = await _mediator.Send<BaseResponse>(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateProfileSupportInterfaceSpeed(RequestUpdateProfileSupportInterfaceSpeed request)
        {
            var response = await _mediator.Send<BaseResponse>(request);
            return Ok(response);
        }

        /// <summary>
        /// The infill type value passes through without any conversion here, so any check of which
        /// values are allowed can happen only in its handler.
        /// </summary>
        public async Task<IActionResult> UpdateProfileTreeInterfaceSupportInfillType(RequestUpdateProfileTreeInterfaceSupportInfillType request)
        {
            var response = await _mediator.Send<BaseResponse>(request);
            return Ok(response);
        }

        /// <summary>
        /// The macro layer height and the four ratio-to-macro actions that follow belong together
        /// by name only. Each is sent on its own, so changing several takes one request per value,
        /// and nothing in this controller keeps them consistent with each other.
        /// </summary>
        public async Task<IActionResult> UpdateProfileMacroLayerHeight(RequestUpdateProfileMacroLayerHeight request)
        {
            var response = await _mediator.Send<BaseResponse>(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateProfileInset0RatioToMacro(RequestUpdateProfileInset0RatioToMacro request)
        {
            var response = await _mediator.Send<BaseResponse>(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateProfileInsetXPRatioToMacro(RequestUpdateProfileInsetXPRatioToMacro request)
        {
            var response = await _mediator.Send<BaseResponse>(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateProfileInfillRatioToMacro(RequestUpdateProfileInfillRatioToMacro request)
        {
            var response = await _mediator.Send<BaseResponse>(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateProfileSupportThickRatioToMacro(RequestUpdateProfileSupportThickRatioToMacro request)
        {
            var response = await _mediator.Send<BaseResponse>(request);
            return Ok(response);
        }

        /// <summary>
        /// Обновление печати z подъема
        /// </summary>
        public async Task<IActionResult> UpdateProfileDoZHop(RequestUpdateProfileDoZHop request)
        {
            // Flag settings like this one take the same path as numeric ones; the controller makes
            // no distinction between kinds of value.
            var response = await _mediator.Send<BaseResponse>(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateProfileDoAvoidCrossingPerimeters(RequestUpdateProfileDoAvoidCrossingPerimeters request)
        {
            var response = await _mediator.Send<BaseResponse>(request);
            return Ok(response);
        }

        /// <summary>
        /// The inner and outer offset coefficients are updated by separate actions, and neither
        /// call reads or adjusts the other value.
        /// </summary>
        public async Task<IActionResult> UpdateProfileAvoidCrossingInnerOffsetCoeff(RequestUpdateProfileAvoidCrossingInnerOffsetCoeff request)
        {
            var response = await _mediator.Send<BaseResponse>(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateProfileAvoidCrossingOuterOffsetCoeff(RequestUpdateProfileAvoidCrossingOuterOffsetCoeff request)
        {
            var response = await _mediator.Send<BaseResponse>(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateProfileDoRetractOnlyWhenCrossingPerimeters(RequestUpdateProfileDoRetractOnlyWhenCrossingPerimeters request)
        {
            var response = await _mediator.Send<BaseResponse>(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateProfileDoRetractOnLayerChange(RequestUpdateProfileDoRetractOnLayerChange request)
        {
            var response = await _mediator.Send<BaseResponse>(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateProfileDoCoastAtEnd(RequestUpdateProfileDoCoastAtEnd request)
        {
            var response = await _mediator.Send<BaseResponse>(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateProfileDoWipeNozzle(RequestUpdateProfileDoWipeNozzle request)
        {
            var response = await _mediator.Send<BaseResponse>(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateProfileInfillExtensionIntoPerimeters(RequestUpdateProfileInfillExtensionIntoPerimeters request)
        {
            var response = await _mediator.Send<BaseResponse>(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateProfileMinLayerTimeForSlowing(RequestUpdateProfileMinLayerTimeForSlowing request)
        {
            var response = await _mediator.Send<BaseResponse>(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateProfileTrimGapRatio(RequestUpdateProfileTrimGapRatio request)
        {
            var response = await _mediator.Send<BaseResponse>(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateProfileIsBelmetoApproved(RequestUpdateProfileIsBelmetoApproved request)
        {
            var response = await _mediator.Send<BaseResponse>(request);
            return Ok(response);
        }

        /// <summary>
        /// Start and end G-code text are handed on whole inside their request objects; the
        /// controller neither trims nor parses them.
        /// </summary>
        public async Task<IActionResult> UpdateProfileStartGCode(RequestUpdateProfileStartGCode request)
        {
            var response = await _mediator.Send<BaseResponse>(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateProfileEndGCode(RequestUpdateProfileEndGCode request)
        {
            var response = await _mediator.Send<BaseResponse>(request);
            return Ok(response);
        }

        /// <summary>
        /// Version and description are descriptive fields, yet they use the same mediator path and
        /// response shape as the print settings.
        /// </summary>
        public async Task<IActionResult> UpdateProfileVersion(RequestUpdateProfileVersion request)
        {
            var response = await _mediator.Send<BaseResponse>(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateProfileDescription(RequestUpdateProfileDescription request)
        {
            var response = await _mediator.Send<BaseResponse>(request);
            return Ok(response);
        }

        /// <summary>
        /// Обновление генерации мостов
        /// </summary>
        public async Task<IActionResult> UpdateProfileGenerateOverhangInsets(RequestUpdateProfileGenerateOverhangInsets request)
        {
            // Each overhang option below has its own request, including the generate switches and
            // the speed, flow, fan and temperature values. Turning generation off here does not
            // clear the related values, because each action touches only its own request.
            var response = await _mediator.Send<BaseResponse>(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateProfileOverhangInsetPFlowMultiplier(RequestUpdateProfileOverhangInsetPFlowMultiplier request)
        {
            var response = await _mediator.Send<BaseResponse>(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateProfileOverhangInsetPSpeed(RequestUpdateProfileOverhangInsetPSpeed request)
        {
            var response = await _mediator.Send<BaseResponse>(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateProfileGenerateOverhangInfill(RequestUpdateProfileGenerateOverhangInfill request)
        {
            var response = await _mediator.Send<BaseResponse>(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateProfileOverhangInfillTemperatureShift(RequestUpdateProfileOverhangInfillTemperatureShift request)
        {
            var response = await _mediator.Send<BaseResponse>(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateProfileOverhangInfillPExtrusionMult(RequestUpdateProfileOverhangInfillPExtrusionMult request)
        {
            var response = await _mediator.Send<BaseResponse>(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateProfileOverhangInfillPSpeed(RequestUpdateProfileOverhangInfillPSpeed request)
        {
            var response = await _mediator.Send<BaseResponse>(request);
            return Ok(response);
        }

        /// <summary>
        /// Обновление скорость обдува мостов нижней поверхности
        /// </summary>
        public async Task<IActionResult> UpdateProfileOverhangInfillPFanSpeed(RequestUpdateProfileOverhangInfillPFanSpeed request)
        {
            // Fan speed and its override flag are two separate calls, so setting a speed does not
            // by itself turn the override on in this controller.
            var response = await _mediator.Send<BaseResponse>(request);
            return Ok(response);
        }

        /// <summary>
        /// Обновление переопредлить скорость вентилятора поверхности с мостами 1
        /// </summary>
        public async Task<IActionResult> UpdateProfileOverhangInfillPOverrideFanSpeed(RequestUpdateProfileOverhangInfillPOverrideFanSpeed request)
        {
            var response = await _mediator.Send<BaseResponse>(request);
            return Ok(response);
        }

        /// <summary>
        /// Обновление множитель потока в печати контура
        /// </summary>
        public async Task<IActionResult> UpdateProfileInsetXPExtrusionMultP(RequestUpdateProfileInsetXPExtrusionMultP request)
        {
            // The extrusion multiplier, width coefficient, count and speed of the insets are four
            // independent calls. A client that edits them together sends four requests, and each
            // may succeed or fail apart from the others.
            var response = await _mediator.Send<BaseResponse>(request);
            return Ok(response);
        }

        /// <summary>
        /// Обновление множитель ширины внешнего контура
        /// </summary>
        public async Task<IActionResult> UpdateProfileInsetXPEWCoeff(RequestUpdateProfileInsetXPEWCoeff request)
        {
            var response = await _mediator.Send<BaseResponse>(request);
            return Ok(response);
        }

        /// <summary>
        /// Обновление количество контуров
        /// </summary>
        public async Task<IActionResult> UpdateProfileInsetXPCount(RequestUpdateProfileInsetXPCount request)
        {
            var response = await _mediator.Send<BaseResponse>(request);
            return Ok(response);
        }

        /// <summary>
        /// Обновление скорость печати контура
        /// </summary>
        public async Task<IActionResult> UpdateProfileInsetXPSpeed(RequestUpdateProfileInsetXPSpeed request)
        {
            var response = await _mediator.Send<BaseResponse>(request);
            return Ok(response);
        }

        /// <summary>
        /// Обновление наименования профиля
        /// </summary>
        [HttpPost("update-profile-name")]
        public async Task<IActionResult> UpdateProfileName(RequestUpdateProfileName request)
        {
            // The HttpPost attribute above gives this action the route segment update-profile-name
            // for POST, relative to any route prefix on the controller; of the actions in this
            // file, it is the only one that declares a route.
            var response = await _mediator.Send<BaseResponse>(request);
            return Ok(response);
        }

        /// <summary>
        /// Обновление универсального профиля
        /// </summary>
        public async Task<IActionResult> UpdateProfileIsUniversal(RequestUpdateProfileIsUniversal request)
        {
            // The universal flag is forwarded exactly as the other settings are; the action body
            // adds nothing beyond sending the request.
            var response = await _mediator.Send<BaseResponse>(request);
            return Ok(response);
        }

        /// <summary>
        /// The fiber actions that follow cover z hop after cut, print order and four speed limits.
        /// The minimum, maximum and limit speeds arrive separately, so nothing here enforces an
        /// order between them, such as a minimum staying below a maximum.
        /// </summary>
        public async Task<IActionResult> UpdateProfileFiberDoZHopAfterCut(RequestUpdateProfileFiberDoZHopAfterCut request)
        {
            var response = await _mediator.Send<BaseResponse>(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateProfileFiberPrintOrder(RequestUpdateProfileFiberPrintOrder request)
        {
            var response = await _mediator.Send<BaseResponse>(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateProfileFiberStartMaxSpeed(RequestUpdateProfileFiberStartMaxSpeed request)
        {
            var response = await _mediator.Send<BaseResponse>(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateProfileFiberStartMinSpeed(RequestUpdateProfileFiberStartMinSpeed request)
        {
            var response = await _mediator.Send<BaseResponse>(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateProfileFiberStartMinLimitSpeed(RequestUpdateProfileFiberStartMinLimitSpeed request)
        {
            var response = await _mediator.Send<BaseResponse>(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateProfileFiberNormalMaxSpeed(RequestUpdateProfileFiberNormalMaxSpeed request)
        {
            // Like every action above, this one awaits the mediator and then wraps its
            // BaseResponse in a 200 result.
            var response = await _mediator.Send<BaseResponse>(request);
            return Ok(response);
        }
    }
}
