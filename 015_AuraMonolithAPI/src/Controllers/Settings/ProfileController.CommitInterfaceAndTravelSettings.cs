using System.Threading.Tasks;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings;
using Aura.Monolith.API.Contract.Requests.Settings.Profile;
using Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsCommitProfile;
using MediatR;
using Microsoft.AspNetCore.Mvc;

namespace Aura.Monolith.API.Controllers.Settings
{
    public partial class ProfileController : ControllerBase
    {
        /// <summary>
        /// Commit profile inset0 extrusion multrP
        /// </summary>
        public async Task<IActionResult> CommitProfileInset0ExtrusionMultP(RequestCommitSettings request)
        {
            // Only request.Id reaches the dispatcher, so any other fields on RequestCommitSettings
            // are ignored here. If request is null, reading Id throws before anything is sent.
            // Every endpoint in this class follows the same shape and differs only in the command
            // type it constructs.
            var response = await _mediator.Send(new RequestCommitProfileInset0ExtrusionMultP(request.Id));
            // Ok wraps whatever the dispatcher returned, so the HTTP status is 200 even when the
            // response reports a failed commit. Callers must inspect the response body, not the
            // status code, to learn whether the setting was committed.
            return Ok(response);
        }

        /// <summary>
        /// Commit profile inset0 e-w coeff
        /// </summary>
        public async Task<IActionResult> CommitProfileInset0EWCoeff(RequestCommitSettings request)
        {
            // The command type alone decides which setting gets committed, because the same
            // identifier is passed to every command. Sending the wrong command type commits a
            // different setting with no error raised here.
            var response = await _mediator.Send(new RequestCommitProfileInset0EWCoeff(request.Id));
            return Ok(response);
        }

        /// <summary>
        /// Commit profile inset0 count
        /// </summary>
        public async Task<IActionResult> CommitProfileInset0Count(RequestCommitSettings request)
        {
            // Send is awaited before Ok is built, so the response is only produced after the
            // dispatcher's handler has finished. An exception thrown by the handler propagates out
            // of this action rather than being turned into a response body.
            var response = await _mediator.Send(new RequestCommitProfileInset0Count(request.Id));
            return Ok(response);
        }

        /// <summary>
        /// Commit profile inset0 speed
        /// </summary>
        public async Task<IActionResult> CommitProfileInset0Speed(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileInset0Speed(request.Id));
            return Ok(response);
        }

        /// <summary>
        /// Commit profile outer contour expansion
        /// </summary>
        public async Task<IActionResult> CommitProfileOuterContourExpansion(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileOuterContourExpansion(request.Id));
            return Ok(response);
        }

        /// <summary>
        /// Commit profile holes expansion
        /// </summary>
        public async Task<IActionResult> CommitProfileHolesExpansion(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileHolesExpansion(request.Id));
            return Ok(response);
        }

        /// <summary>
        /// Commit profile fl extrusion MultrP
        /// </summary>
        public async Task<IActionResult> CommitProfileFLExtrusionMultP(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileFLExtrusionMultP(request.Id));
            return Ok(response);
        }

        /// <summary>
        /// Commit profile fl e-w coeff to normal
        /// </summary>
        public async Task<IActionResult> CommitProfileFLEWCoeffToNormal(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileFLEWCoeffToNormal(request.Id));
            return Ok(response);
        }

        /// <summary>
        /// Commit profile fl thickness
        /// </summary>
        public async Task<IActionResult> CommitProfileFLThickness(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileFLThickness(request.Id));
            return Ok(response);
        }

        /// <summary>
        /// Commit profile fl speed
        /// </summary>
        public async Task<IActionResult> CommitProfileFLSpeed(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileFLSpeed(request.Id));
            return Ok(response);
        }

        /// <summary>
        /// Commit profile generate support top interface
        /// </summary>
        public async Task<IActionResult> CommitProfileGenerateSupportTopInterface(RequestCommitSettings request)
        {
            // The top and bottom support interface flags are separate commands, so committing one
            // never commits the other.
            var response = await _mediator.Send(new RequestCommitProfileGenerateSupportTopInterface(request.Id));
            return Ok(response);
        }

        /// <summary>
        /// Commit profile generate support bottom interface
        /// </summary>
        public async Task<IActionResult> CommitProfileGenerateSupportBottomInterface(RequestCommitSettings request)
        {
            // Committing the bottom interface flag does not also commit the bottom interface layer
            // count, which has its own endpoint below.
            var response = await _mediator.Send(new RequestCommitProfileGenerateSupportBottomInterface(request.Id));
            return Ok(response);
        }

        /// <summary>
        /// Commit profile support top iterface layer count
        /// </summary>
        public async Task<IActionResult> CommitProfileSupportTopInterfaceLayerCount(RequestCommitSettings request)
        {
            // The top interface layer count is committed on its own, separately from the top
            // interface flag above.
            var response = await _mediator.Send(new RequestCommitProfileSupportTopInterfaceLayerCount(request.Id));
            return Ok(response);
        }

        /// <summary>
        /// Commit profile support bottom iterface layer count
        /// </summary>
        public async Task<IActionResult> CommitProfileSupportBottomInterfaceLayerCount(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileSupportBottomInterfaceLayerCount(request.Id));
            return Ok(response);
        }

        /// <summary>
        /// Commit profile support interface extrusion MultrP
        /// </summary>
        public async Task<IActionResult> CommitProfileSupportInterfaceExtrusionMultrP(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileSupportInterfaceExtrusionMultrP(request.Id));
            return Ok(response);
        }

        /// <summary>
        /// Commit profile support interface shell loops count
        /// </summary>
        public async Task<IActionResult> CommitProfileSupportInterfaceShellLoopsCount(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileSupportInterfaceShellLoopsCount(request.Id));
            return Ok(response);
        }

        /// <summary>
        /// Commit profile support interface e-w coeff
        /// </summary>
        public async Task<IActionResult> CommitProfileSupportInterfaceEWCoeff(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileSupportInterfaceEWCoeff(request.Id));
            return Ok(response);
        }

        /// <summary>
        /// Commit profile support interface fill density
        /// </summary>
        public async Task<IActionResult> CommitProfileSupportInterfaceFillDensity(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileSupportInterfaceFillDensity(request.Id));
            return Ok(response);
        }

        /// <summary>
        /// Commit profile support interface speed
        /// </summary>
        public async Task<IActionResult> CommitProfileSupportInterfaceSpeed(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileSupportInterfaceSpeed(request.Id));
            return Ok(response);
        }

        /// <summary>
        /// Commit profile tree interface support infill type
        /// </summary>
        public async Task<IActionResult> CommitProfileTreeInterfaceSupportInfillType(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileTreeInterfaceSupportInfillType(request.Id));
            return Ok(response);
        }

        /// <summary>
        /// Commit profile macro layer height
        /// </summary>
        public async Task<IActionResult> CommitProfileMacroLayerHeight(RequestCommitSettings request)
        {
            // The macro layer height and the four ratio-to-macro settings that follow are
            // committed by separate commands. Committing the height here does not commit any of
            // the ratios.
            var response = await _mediator.Send(new RequestCommitProfileMacroLayerHeight(request.Id));
            return Ok(response);
        }

        /// <summary>
        /// Commit profile inset0 ratio to macro
        /// </summary>
        public async Task<IActionResult> CommitProfileInset0RatioToMacro(RequestCommitSettings request)
        {
            // This ratio is committed on its own, independent of the macro layer height committed
            // above.
            var response = await _mediator.Send(new RequestCommitProfileInset0RatioToMacro(request.Id));
            return Ok(response);
        }

        /// <summary>
        /// Commit profile insetXP ratio to macro
        /// </summary>
        public async Task<IActionResult> CommitProfileInsetXPRatioToMacro(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileInsetXPRatioToMacro(request.Id));
            return Ok(response);
        }

        /// <summary>
        /// Commit profile infill ratio to macro
        /// </summary>
        public async Task<IActionResult> CommitProfileInfillRatioToMacro(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileInfillRatioToMacro(request.Id));
            return Ok(response);
        }

        /// <summary>
        /// Commit profile support thick ratio to macro
        /// </summary>
        public async Task<IActionResult> CommitProfileSupportThickRatioToMacro(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileSupportThickRatioToMacro(request.Id));
            return Ok(response);
        }

        /// <summary>
        /// Commit profile do z-hop
        /// </summary>
        public async Task<IActionResult> CommitProfileDoZHop(RequestCommitSettings request)
        {
            // The z-hop flag and the travel settings that follow are each committed through their
            // own command. Any relation between them is left to whatever handles the commands, not
            // to this action.
            var response = await _mediator.Send(new RequestCommitProfileDoZHop(request.Id));
            return Ok(response);
        }

        /// <summary>
        /// Commit avoid crossing perimeters
        /// </summary>
        public async Task<IActionResult> CommitProfileDoAvoidCrossingPerimeters(RequestCommitSettings request)
        {
            // Committing this flag does not commit the inner or outer offset coefficients, which
            // each have their own endpoint.
            var response = await _mediator.Send(new RequestCommitProfileDoAvoidCrossingPerimeters(request.Id));
            return Ok(response);
        }

        /// <summary>
        /// Commit avoid crossing inner offset coeff
        /// </summary>
        public async Task<IActionResult> CommitProfileAvoidCrossingInnerOffsetCoeff(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileAvoidCrossingInnerOffsetCoeff(request.Id));
            return Ok(response);
        }

        /// <summary>
        /// Commit avoid crossing outer offset coeff
        /// </summary>
        public async Task<IActionResult> CommitProfileAvoidCrossingOuterOffsetCoeff(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileAvoidCrossingOuterOffsetCoeff(request.Id));
            return Ok(response);
        }

        /// <summary>
        /// Commit do retract only when crossing perimeters
        /// </summary>
        public async Task<IActionResult> CommitProfileDoRetractOnlyWhenCrossingPerimeters(RequestCommitSettings request)
        {
            // This flag is committed separately from the avoid-crossing-perimeters flag above; the
            // two are not committed together here.
            var response = await _mediator.Send(new RequestCommitProfileDoRetractOnlyWhenCrossingPerimeters(request.Id));
            return Ok(response);
        }

        /// <summary>
        /// Commit do retract on layer change
        /// </summary>
        public async Task<IActionResult> CommitProfileDoRetractOnLayerChange(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileDoRetractOnLayerChange(request.Id));
            return Ok(response);
        }

        /// <summary>
        /// Commit do coast at end
        /// </summary>
        public async Task<IActionResult> CommitProfileDoCoastAtEnd(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileDoCoastAtEnd(request.Id));
            return Ok(response);
        }

        /// <summary>
        /// Commit do wipe nozzle
        /// </summary>
        public async Task<IActionResult> CommitProfileDoWipeNozzle(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileDoWipeNozzle(request.Id));
            return Ok(response);
        }

        /// <summary>
        /// Commit profile infill extension into perimeters
        /// </summary>
        public async Task<IActionResult> CommitProfileInfillExtensionIntoPerimeters(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileInfillExtensionIntoPerimeters(request.Id));
            return Ok(response);
        }

        /// <summary>
        /// Commit profile min layer time for slowing
        /// </summary>
        public async Task<IActionResult> CommitProfileMinLayerTimeForSlowing(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileMinLayerTimeForSlowing(request.Id));
            return Ok(response);
        }

        /// <summary>
        /// Commit profile trim gap ratio
        /// </summary>
        public async Task<IActionResult> CommitProfileTrimGapRatio(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileTrimGapRatio(request.Id));
            return Ok(response);
        }

        /// <summary>
        /// Commit profile is belmeto approved
        /// </summary>
        public async Task<IActionResult> CommitProfileIsBelmetoApproved(RequestCommitSettings request)
        {
            // The name IsBelmetoApproved is passed through exactly as it stands. The action adds
            // no checks of its own before sending the command.
            var response = await _mediator.Send(new RequestCommitProfileIsBelmetoApproved(request.Id));
            return Ok(response);
        }

        /// <summary>
        /// Commit profile start gcode
        /// </summary>
        public async Task<IActionResult> CommitProfileStartGCode(RequestCommitSettings request)
        {
            // The start and end G-code settings are committed through separate commands, each
            // carrying only the identifier.
            var response = await _mediator.Send(new RequestCommitProfileStartGCode(request.Id));
            return Ok(response);
        }

        /// <summary>
        /// Commit profile end gcode
        /// </summary>
        public async Task<IActionResult> CommitProfileEndGCode(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestCommitProfileEndGCode(request.Id));
            return Ok(response);
        }

        /// <summary>
        /// Commit profile version
        /// </summary>
        public async Task<IActionResult> CommitProfileVersion(RequestCommitSettings request)
        {
            // This commits the profile's version setting like any other single setting. The action
            // does not compare it with or change it against any other value.
            var response = await _mediator.Send(new RequestCommitProfileVersion(request.Id));
            return Ok(response);
        }

        /// <summary>
        /// Commit profile description
        /// </summary>
        public async Task<IActionResult> CommitProfileDescription(RequestCommitSettings request)
        {
            // The description is committed through the same identifier-only command shape as the
            // numeric settings.
            var response = await _mediator.Send(new RequestCommitProfileDescription(request.Id));
            return Ok(response);
        }

        /// <summary>
        /// Commit profile generate overhang insets
        /// </summary>
        public async Task<IActionResult> CommitProfileGenerateOverhangInsets(RequestCommitSettings request)
        {
            // The command is built from request.Id just as in every other action here, and the
            // dispatcher's response is returned unchanged.
            var response = await _mediator.Send(new RequestCommitProfileGenerateOverhangInsets(request.Id));
            return Ok(response);
        }
    }
}
