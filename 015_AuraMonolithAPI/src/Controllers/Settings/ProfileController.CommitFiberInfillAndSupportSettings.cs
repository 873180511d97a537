/*
 * Each action turns an incoming commit request for one profile setting into that setting's own
 * MediatR request and returns whatever the handler sends back. Every action reads only Id from its
 * RequestCommitSettings argument and builds the matching RequestCommitProfile… message from it. It
 * awaits dispatch through the _mediator field and wraps the handler's result in a 200 OK. The
 * actions share nothing but _mediator and keep no state between calls, so their order does not
 * matter to this code. Which handler runs, and what the response holds, depends entirely on the
 * request type each action constructs.
 */
using System.Threading.Tasks;
using MediatR;
using Microsoft.AspNetCore.Mvc;
using Aura.Monolith.API.Contract.Requests.Settings;
using Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsCommitProfile;

namespace Aura.Monolith.API.Controllers.Settings
{
    public partial class ProfileController : ControllerBase
    {
        /// <summary>
        /// The argument serves only to carry Id; every action in this class takes the same
        /// RequestCommitSettings shape, so a change to that type reaches all of them at once.
        /// </summary>
        public async Task<IActionResult> CommitProfileInfillFAnisogridFillAngle(
            RequestCommitSettings request
)
        {
            // Send resolves the one handler registered for this exact request type. Nothing here
            // catches exceptions, so a missing registration or a throwing handler fails the whole
            // action. A null request would throw at request.Id before anything is sent.
            var response = await _mediator.Send(new RequestCommitProfileInfillFAnisogridFillAngle(request.Id));
            // Ok passes the handler's result through unchanged, so the handler, not this
            // controller, defines the body the caller receives.
            return Ok(response);
        }
        /// <summary>
        /// This follows the same pattern as the action above; only the constructed request type
        /// differs, and that type alone picks the handler.
        /// </summary>
        public async Task<IActionResult> CommitProfileInfillFAnisogridRibsAngle(
            RequestCommitSettings request
)
        {
            // For example, a request whose Id is id becomes new
            // RequestCommitProfileInfillFAnisogridRibsAngle(id), and only the handler for that
            // type sees it.
            var response = await _mediator.Send(new RequestCommitProfileInfillFAnisogridRibsAngle(request.Id));
            return Ok(response);
        }
        /// <summary>
        /// Pairing an action with the wrong request type would still compile if that type also
        /// takes Id. Each method's name and its constructed type must be checked together whenever
        /// actions are added or renamed.
        /// </summary>
        public async Task<IActionResult> CommitProfileInfillFIsogridFillDensity(
            RequestCommitSettings request
)
        {
            var response = await _mediator.Send(new RequestCommitProfileInfillFIsogridFillDensity(request.Id));
            return Ok(response);
        }
        public async Task<IActionResult> CommitProfileInfillFIsogridFillAngle(
            RequestCommitSettings request
)
        {
            var response = await _mediator.Send(new RequestCommitProfileInfillFIsogridFillAngle(request.Id));
            return Ok(response);
        }
        public async Task<IActionResult> CommitProfileInfillFTetragridFillDensity(
            RequestCommitSettings request
)
        {
            // The awaited call does not block a thread while the handler runs; the result reaches
            // Ok only after the handler finishes.
            var response = await _mediator.Send(new RequestCommitProfileInfillFTetragridFillDensity(request.Id));
            return Ok(response);
        }
        public async Task<IActionResult> CommitProfileInfillFTetragridFillAngle(
            RequestCommitSettings request
)
        {
            var response = await _mediator.Send(new RequestCommitProfileInfillFTetragridFillAngle(request.Id));
            return Ok(response);
        }
        public async Task<IActionResult> CommitProfileInfillFTetragridRibsAngle(
            RequestCommitSettings request
)
        {
            var response = await _mediator.Send(new RequestCommitProfileInfillFTetragridRibsAngle(request.Id));
            return Ok(response);
        }
        public async Task<IActionResult> CommitProfileInfillFTetragridSideAngle(
            RequestCommitSettings request
)
        {
            var response = await _mediator.Send(new RequestCommitProfileInfillFTetragridSideAngle(request.Id));
            return Ok(response);
        }
        /// <summary>
        /// Even though its name refers to a list, this action still forwards a single Id, the same
        /// as the scalar settings; any list content has to come from the handler side.
        /// </summary>
        public async Task<IActionResult> CommitProfileInfillFSolidAngleList(
            RequestCommitSettings request
)
        {
            var response = await _mediator.Send(new RequestCommitProfileInfillFSolidAngleList(request.Id));
            return Ok(response);
        }
        public async Task<IActionResult> CommitProfileInfillFAnisogridRibPlacement(
            RequestCommitSettings request
)
        {
            var response = await _mediator.Send(new RequestCommitProfileInfillFAnisogridRibPlacement(request.Id));
            return Ok(response);
        }
        /// <summary>
        /// The fiber perimeter actions below follow the same path: Id in, a dedicated request out,
        /// and the handler's reply returned as OK.
        /// </summary>
        public async Task<IActionResult> CommitProfileGenerateFiberPerimeters(
            RequestCommitSettings request
)
        {
            var response = await _mediator.Send(new RequestCommitProfileGenerateFiberPerimeters(request.Id));
            return Ok(response);
        }
        /// <summary>
        /// These inset count actions differ only in the request type they build; none of them
        /// validates Id before sending.
        /// </summary>
        public async Task<IActionResult> CommitProfileInsetFOuterCount(
            RequestCommitSettings request
)
        {
            var response = await _mediator.Send(new RequestCommitProfileInsetFOuterCount(request.Id));
            return Ok(response);
        }
        public async Task<IActionResult> CommitProfileInsetFInnerCount(
            RequestCommitSettings request
)
        {
            var response = await _mediator.Send(new RequestCommitProfileInsetFInnerCount(request.Id));
            return Ok(response);
        }
        /// <summary>
        /// An Id that matches nothing is passed through as given, and whatever the handler does
        /// with it decides the outcome.
        /// </summary>
        public async Task<IActionResult> CommitProfileInsetXPOuterWithFiberCount(
            RequestCommitSettings request
)
        {
            var response = await _mediator.Send(new RequestCommitProfileInsetXPOuterWithFiberCount(request.Id));
            return Ok(response);
        }
        public async Task<IActionResult> CommitProfileInsetXPInnerWithFiberCount(
            RequestCommitSettings request
)
        {
            var response = await _mediator.Send(new RequestCommitProfileInsetXPInnerWithFiberCount(request.Id));
            return Ok(response);
        }
        /// <summary>
        /// This action forwards Id under its own request type, unchanged.
        /// </summary>
        public async Task<IActionResult> CommitProfileInsetXFEW(
            RequestCommitSettings request
)
        {
            var response = await _mediator.Send(new RequestCommitProfileInsetXFEW(request.Id));
            return Ok(response);
        }
        public async Task<IActionResult> CommitProfileInsetXFExtrusionFPercent(
            RequestCommitSettings request
)
        {
            var response = await _mediator.Send(new RequestCommitProfileInsetXFExtrusionFPercent(request.Id));
            return Ok(response);
        }
        public async Task<IActionResult> CommitProfileInsetXFSpeedCoeff(
            RequestCommitSettings request
)
        {
            var response = await _mediator.Send(new RequestCommitProfileInsetXFSpeedCoeff(request.Id));
            return Ok(response);
        }
        /// <summary>
        /// No range or sign check happens here, so any Id value reaches the handler exactly as
        /// bound.
        /// </summary>
        public async Task<IActionResult> CommitProfileMinimumPerimeterLength(
            RequestCommitSettings request
)
        {
            var response = await _mediator.Send(new RequestCommitProfileMinimumPerimeterLength(request.Id));
            return Ok(response);
        }
        /// <summary>
        /// The skirt group starts here: four consecutive actions with identical bodies except for
        /// the request type they construct.
        /// </summary>
        public async Task<IActionResult> CommitProfileGenerateSkirt(
            RequestCommitSettings request
)
        {
            var response = await _mediator.Send(new RequestCommitProfileGenerateSkirt(request.Id));
            return Ok(response);
        }
        public async Task<IActionResult> CommitProfileSkirtExtrusionMultP(
            RequestCommitSettings request
)
        {
            var response = await _mediator.Send(new RequestCommitProfileSkirtExtrusionMultP(request.Id));
            return Ok(response);
        }
        public async Task<IActionResult> CommitProfileSkirtDistance(
            RequestCommitSettings request
)
        {
            var response = await _mediator.Send(new RequestCommitProfileSkirtDistance(request.Id));
            return Ok(response);
        }
        /// <summary>
        /// The last of the skirt actions sends RequestCommitProfileSkirtLoops.
        /// </summary>
        public async Task<IActionResult> CommitProfileSkirtLoops(
            RequestCommitSettings request
)
        {
            var response = await _mediator.Send(new RequestCommitProfileSkirtLoops(request.Id));
            return Ok(response);
        }
        /// <summary>
        /// The solid infill actions that follow reuse the same request argument type, so one client
        /// payload shape serves every setting in this group.
        /// </summary>
        public async Task<IActionResult> CommitProfileInfillFSolidEW(
            RequestCommitSettings request
)
        {
            var response = await _mediator.Send(new RequestCommitProfileInfillFSolidEW(request.Id));
            return Ok(response);
        }
        public async Task<IActionResult> CommitProfileInfillFSolidExtrusionFPercent(
            RequestCommitSettings request
)
        {
            var response = await _mediator.Send(new RequestCommitProfileInfillFSolidExtrusionFPercent(request.Id));
            return Ok(response);
        }
        public async Task<IActionResult> CommitProfileInfillFSolidSpeedCoeff(
            RequestCommitSettings request
)
        {
            var response = await _mediator.Send(new RequestCommitProfileInfillFSolidSpeedCoeff(request.Id));
            return Ok(response);
        }
        public async Task<IActionResult> CommitProfileInfillFSolidMinSegmentLength(
            RequestCommitSettings request
)
        {
            var response = await _mediator.Send(new RequestCommitProfileInfillFSolidMinSegmentLength(request.Id));
            return Ok(response);
        }
        /// <summary>
        /// Only Id crosses into the mediator; no other part of the request is used.
        /// </summary>
        public async Task<IActionResult> CommitProfileInfillFSolidExtendIntoPerimeters(
            RequestCommitSettings request
)
        {
            var response = await _mediator.Send(new RequestCommitProfileInfillFSolidExtendIntoPerimeters(request.Id));
            return Ok(response);
        }
        /// <summary>
        /// This action breaks from the InfillF naming prefix but behaves identically: it builds one
        /// request from Id and returns the reply.
        /// </summary>
        public async Task<IActionResult> CommitProfileInfillSBottomTopLayerCount(
            RequestCommitSettings request
)
        {
            var response = await _mediator.Send(new RequestCommitProfileInfillSBottomTopLayerCount(request.Id));
            return Ok(response);
        }
        public async Task<IActionResult> CommitProfileInfillPSolidDoThinLayersOnTop(
            RequestCommitSettings request
)
        {
            var response = await _mediator.Send(new RequestCommitProfileInfillPSolidDoThinLayersOnTop(request.Id));
            return Ok(response);
        }
        /// <summary>
        /// The support group begins here. Each of its actions is independent, so committing one
        /// support setting does not trigger any other from this controller.
        /// </summary>
        public async Task<IActionResult> CommitProfileGenerateSupport(
            RequestCommitSettings request
)
        {
            var response = await _mediator.Send(new RequestCommitProfileGenerateSupport(request.Id));
            return Ok(response);
        }
        public async Task<IActionResult> CommitProfileSupportExtrusionMultP(
            RequestCommitSettings request
)
        {
            var response = await _mediator.Send(new RequestCommitProfileSupportExtrusionMultP(request.Id));
            return Ok(response);
        }
        public async Task<IActionResult> CommitProfileSupportEWCoeff(
            RequestCommitSettings request
)
        {
            var response = await _mediator.Send(new RequestCommitProfileSupportEWCoeff(request.Id));
            return Ok(response);
        }
        /// <summary>
        /// The Id is forwarded as is, and the handler alone determines which fill type applies.
        /// </summary>
        public async Task<IActionResult> CommitProfileSupportFillType(
            RequestCommitSettings request
)
        {
            var response = await _mediator.Send(new RequestCommitProfileSupportFillType(request.Id));
            return Ok(response);
        }
        public async Task<IActionResult> CommitProfileSupportFillDensity(
            RequestCommitSettings request
)
        {
            var response = await _mediator.Send(new RequestCommitProfileSupportFillDensity(request.Id));
            return Ok(response);
        }
        /// <summary>
        /// This action's request type carries a ClassicSupport prefix, yet the dispatch path is
        /// unchanged from the other support actions.
        /// </summary>
        public async Task<IActionResult> CommitProfileClassicSupportBaseFillAngle(
            RequestCommitSettings request
)
        {
            var response = await _mediator.Send(new RequestCommitProfileClassicSupportBaseFillAngle(request.Id));
            return Ok(response);
        }
        public async Task<IActionResult> CommitProfileSupportShellLoopsCount(
            RequestCommitSettings request
)
        {
            var response = await _mediator.Send(new RequestCommitProfileSupportShellLoopsCount(request.Id));
            return Ok(response);
        }
        public async Task<IActionResult> CommitProfileSupportSpeed(
            RequestCommitSettings request
)
        {
            var response = await _mediator.Send(new RequestCommitProfileSupportSpeed(request.Id));
            return Ok(response);
        }
        /// <summary>
        /// Nothing here couples this action with the air gap actions that follow; each is called
        /// and dispatched on its own.
        /// </summary>
        public async Task<IActionResult> CommitProfileSupportDoAirgaps(
            RequestCommitSettings request
)
        {
            var response = await _mediator.Send(new RequestCommitProfileSupportDoAirgaps(request.Id));
            return Ok(response);
        }
        public async Task<IActionResult> CommitProfileSupportAirGapTop(
            RequestCommitSettings request
)
        {
            // Top and bottom gaps go through separate request types, so each reaches its own
            // handler.
            var response = await _mediator.Send(new RequestCommitProfileSupportAirGapTop(request.Id));
            return Ok(response);
        }
        public async Task<IActionResult> CommitProfileSupportAirGapBottom(
            RequestCommitSettings request
)
        {
            var response = await _mediator.Send(new RequestCommitProfileSupportAirGapBottom(request.Id));
            return Ok(response);
        }
        /// <summary>
        /// The final action follows the same path as all the others: read Id, construct the
        /// request, await Send, and return Ok.
        /// </summary>
        public async Task<IActionResult> CommitProfileClassicSupportXYDistance(
            RequestCommitSettings request
)
        {
            // Changing this constructor's arguments would require the same change in every action,
            // since they all pass only request.Id.
            var response = await _mediator.Send(new RequestCommitProfileClassicSupportXYDistance(request.Id));
            return Ok(response);
        }
    }
}
