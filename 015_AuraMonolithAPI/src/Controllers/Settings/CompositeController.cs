/*
 * Exposes composite settings operations over HTTP. Each action turns the incoming body into a
 * MediatR request and returns whatever the matching handler produces. Most actions pass the bound
 * request object straight to the mediator. Create, fix, reset and the per-field commit actions
 * instead build a new request from parts of the body, and the commit ones use only its Id. Setting
 * fields are edited through per-field update request types and paired with per-field commit
 * request types, so changing a field and committing it are separate calls. The controller holds no
 * state beyond the injected mediator, and any handler result that comes back is returned through
 * Ok as a 200 response.
 */
using System;
using System.Threading.Tasks;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models;
using Aura.Models.DTO.Settings;
using Aura.Models.Limits;
using Aura.Monolith.API.Contract.Requests.Settings;
using Aura.Monolith.API.Contract.Requests.Settings.Composite;
using RequestsUpdateComposite = Aura.Monolith.API.Contract.Requests.Settings.Composite.RequestsUpdateComposite;
using RequestsCommitComposite = Aura.Monolith.API.Contract.Requests.Settings.Composite.RequestsCommitComposite;
using Aura.Monolith.API.Contract.Responses;
using MediatR;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Aura.Monolith.API.Controllers.Settings
{
    /// <summary>
    /// This controller receives all the requests related to the creation, reading, update and deletion of composite settings.
    /// </summary>
    [ApiController]
    [Route("api/settings/[controller]")]
    public class CompositeController : ControllerBase
    {
        /// <summary>
        /// Every action delegates its work through this mediator. The behaviour of each action
        /// therefore depends entirely on which handler the application registers for the request
        /// type it sends.
        /// </summary>
        private readonly IMediator _mediator;

        /// <summary>
        /// Stores the injected mediator and does no other setup. Actions share nothing else, so
        /// they can be called in any order and from separate requests at the same time.
        /// </summary>
        public CompositeController(IMediator mediator)
        {
            _mediator = mediator;
        }

        // Read All

        [HttpPost("read-all-composites")]
        [RequestSizeLimit(200L * 1024L * 1024L)]
        [RequestFormLimits(MultipartBodyLengthLimit = 200L * 1024L * 1024L)]
        public async Task<IActionResult> ReadAllComposites(RequestReadAllComposites request)
        {
            // The size attributes raise the accepted body to 200L * 1024L * 1024L = 209,715,200
            // bytes (200 MiB), both for the raw request and for multipart form bodies, for this
            // action only. The bound request is then forwarded unchanged.
            var response = await _mediator.Send(request);
            // Ok wraps the handler's result in a 200 response whatever it contains, so callers
            // must read the body to learn of failures the handler reports. If the handler throws,
            // this line is not reached and the exception propagates.
            return Ok(response);
        }

        // Get Composite Limits

        [HttpPost("get-composite-limits")]
        public async Task<IActionResult> GetCompositeLimits()
        {
            // No client input is read. A new, empty request object is created per call, so the
            // handler alone decides which limits are returned.
            var response = await _mediator.Send(new RequestGetCompositeLimits());
            // The limits object comes back with status 200, exactly as the handler built it.
            return Ok(response);
        }


        // Create Composite

        [HttpPost("create-composite")]
        public async Task<IActionResult> CreateComposite(RequestCreateSettings request)
        {
            // The create body is split. User id, company id and template id are passed as separate
            // constructor arguments, and the whole body is passed as well, so the handler receives
            // those three values twice from one client payload.
            var request2 = new RequestCreateComposite(request.UserId, request.CompanyId, request, request.OriginalApTemplateId);
            // The mediator dispatches on the type RequestCreateComposite, not on
            // RequestCreateSettings. A handler written for the latter is not reached by this
            // action.
            var response = await _mediator.Send(request2);
            return Ok(response);
        }

        // Export composite

        [HttpPost("export-composite")]
        public async Task<IActionResult> ExportComposite(RequestExportComposite request)
        {
            // Forwarded unchanged. What is exported, and in what form, is decided by the handler
            // registered for RequestExportComposite.
            var response = await _mediator.Send(request);
            return Ok(response);
        }

        // Import composite

        [HttpPost("import-composite")]
        public async Task<IActionResult> ImportComposite(RequestImportComposite request)
        {
            // This import has no raised size attribute, unlike read-all, so it runs under the
            // server's default request body limit.
            var response = await _mediator.Send(request);
            return Ok(response);
        }

        // Import composite AP

        [HttpPost("import-composite-ap")]
        public async Task<IActionResult> ImportCompositeAp(RequestImportCompositeAp request)
        {
            // The AP import has its own request type, so the mediator routes it to a handler
            // separate from the plain import above, even though the two actions are shaped the
            // same.
            var response = await _mediator.Send(request);
            return Ok(response);
        }

        // Overwrite AP Composite

        [HttpPost("overwrite-ap-composite")]
        public async Task<IActionResult> OverwriteApComposite(RequestOverwriteApComposite request)
        {
            // Sent as bound, with no checks in the controller. Whether the target exists, and what
            // is replaced, is left to the handler.
            var response = await _mediator.Send(request);
            return Ok(response);
        }

        // Delete Composite

        [HttpPost("delete-composite")]
        public async Task<IActionResult> DeleteComposite(RequestDeleteComposite request)
        {
            // Deletion is exposed as a POST with a body rather than an HTTP DELETE, so the request
            // type's fields carry the identifiers.
            var response = await _mediator.Send(request);
            return Ok(response);
        }

        // Fix Changes

        public async Task<IActionResult> FixChangesComposite(RequestCommitSettings request)
        {
            // Only the Id of the commit body is used. Any other fields the client sends in
            // RequestCommitSettings are dropped before the mediator is called.
            var response = await _mediator.Send(new RequestFixChangesComposite(request.Id));
            return Ok(response);
        }

        // Reset Changes

        public async Task<IActionResult> ResetChangesComposite(RequestCommitSettings request)
        {
            // Uses the same body type and the same Id-only mapping as the fix action. The two
            // differ only in the request type sent, which is what sends them to different
            // handlers.
            var response = await _mediator.Send(new RequestResetChangesComposite(request.Id));
            return Ok(response);
        }

        // Update Composite

        [HttpPost("update-composite")]
        public async Task<IActionResult> UpdateComposite(RequestUpdateComposite request)
        {
            // The whole-composite update is forwarded as bound. The per-field actions below send
            // narrower request types instead, each carrying one setting.
            var response = await _mediator.Send(request);
            return Ok(response);
        }

        // Update Name

        [HttpPost("update-composite-name")]
        public async Task<IActionResult> UpdateCompositeName(RequestsUpdateComposite.RequestUpdateCompositeName request)
        {
            // The nested name type resolves through the RequestsUpdateComposite alias at the top
            // of the file. Moving or renaming that container type breaks every per-field update
            // action together.
            var response = await _mediator.Send(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateCompositeFiberName(RequestsUpdateComposite.RequestUpdateCompositeFiberName request)
        {
            // From here on, the update actions share one shape: the bound nested request is sent
            // unchanged, and the mediator picks the handler by its exact type.
            var response = await _mediator.Send(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateCompositeFiberType(RequestsUpdateComposite.RequestUpdateCompositeFiberType request)
        {
            // Fiber type is its own request, separate from fiber name and manufacturer. Updating
            // one of these fields does not go through the others' handlers.
            var response = await _mediator.Send(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateCompositeFiberManufacturer(RequestsUpdateComposite.RequestUpdateCompositeFiberManufacturer request)
        {
            // Forwarded as bound. Any rule on the allowed manufacturer values is enforced by the
            // handler, not here.
            var response = await _mediator.Send(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateCompositePlasticName(RequestsUpdateComposite.RequestUpdateCompositePlasticName request)
        {
            // Plastic fields have their own request types, parallel to the fiber ones above, so
            // fiber and plastic values are updated through separate calls.
            var response = await _mediator.Send(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateCompositePlasticType(RequestsUpdateComposite.RequestUpdateCompositePlasticType request)
        {
            var response = await _mediator.Send(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateCompositePlasticManufacturer(RequestsUpdateComposite.RequestUpdateCompositePlasticManufacturer request)
        {
            var response = await _mediator.Send(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateCompositeColor(RequestsUpdateComposite.RequestUpdateCompositeColor request)
        {
            // Colour is sent in its own request, with no parsing or format check at this level.
            var response = await _mediator.Send(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateCompositeFiberDiameter(RequestsUpdateComposite.RequestUpdateCompositeFiberDiameter request)
        {
            // Fiber and plastic diameters are distinct request types. This controller places no
            // range or unit rule on either value.
            var response = await _mediator.Send(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateCompositePlasticDiameter(RequestsUpdateComposite.RequestUpdateCompositePlasticDiameter request)
        {
            var response = await _mediator.Send(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateCompositeExtrusionMultiplierP(RequestsUpdateComposite.RequestUpdateCompositeExtrusionMultiplierP request)
        {
            // Multiplier values pass through unvalidated here. Any bounds, such as those served by
            // get-composite-limits, are applied elsewhere, if at all.
            var response = await _mediator.Send(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateCompositeTemperaturePrint(RequestsUpdateComposite.RequestUpdateCompositeTemperaturePrint request)
        {
            // The print temperature is updated alone. Nothing in the controller ties it to the
            // preheat, bed or chamber temperatures sent by neighbouring actions.
            var response = await _mediator.Send(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateCompositeEnablePreheat(RequestsUpdateComposite.RequestUpdateCompositeEnablePreheat request)
        {
            // The flag that enables preheat and the preheat temperature below are separate
            // requests. This controller does not link them, so sending one leaves the other to its
            // own handler.
            var response = await _mediator.Send(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateCompositeTemperaturePreheat(RequestsUpdateComposite.RequestUpdateCompositeTemperaturePreheat request)
        {
            var response = await _mediator.Send(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateCompositeBedTemperature(RequestsUpdateComposite.RequestUpdateCompositeBedTemperature request)
        {
            // Bed temperature and its first-layers variant further down are separate request types
            // with separate handlers.
            var response = await _mediator.Send(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateCompositeChamberTemperature(RequestsUpdateComposite.RequestUpdateCompositeChamberTemperature request)
        {
            var response = await _mediator.Send(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateCompositeTemperatureWait(RequestsUpdateComposite.RequestUpdateCompositeTemperatureWait request)
        {
            // Forwarded as bound. How the handler uses the value is not visible at this level.
            var response = await _mediator.Send(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateCompositeFirstLayersHeight(RequestsUpdateComposite.RequestUpdateCompositeFirstLayersHeight request)
        {
            // The first-layers height is sent alone. It is not combined with the first-layers
            // temperature values in any request built here.
            var response = await _mediator.Send(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateCompositeTemperatureOnFLs(RequestsUpdateComposite.RequestUpdateCompositeTemperatureOnFLs request)
        {
            var response = await _mediator.Send(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateCompositeBedTemperatureOnFLs(RequestsUpdateComposite.RequestUpdateCompositeBedTemperatureOnFLs request)
        {
            // The bed temperature for the first layers travels in its own request type, distinct
            // from the general bed temperature above.
            var response = await _mediator.Send(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateCompositeEnablePrintCooling(RequestsUpdateComposite.RequestUpdateCompositeEnablePrintCooling request)
        {
            // Cooling is switched by its own request. The fan-speed actions below are not gated on
            // it in this controller.
            var response = await _mediator.Send(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateCompositeRegularFanSpeed(RequestsUpdateComposite.RequestUpdateCompositeRegularFanSpeed request)
        {
            var response = await _mediator.Send(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateCompositeFirstLayersFanHeight(RequestsUpdateComposite.RequestUpdateCompositeFirstLayersFanHeight request)
        {
            // The fan height and fan speed for the first layers are separate requests. Each one
            // reaches its own handler independently.
            var response = await _mediator.Send(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateCompositeFirstLayersFanSpeed(RequestsUpdateComposite.RequestUpdateCompositeFirstLayersFanSpeed request)
        {
            var response = await _mediator.Send(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateCompositRetractionLengthOnTravel(RequestsUpdateComposite.RequestUpdateCompositeRetractionLengthOnTravel request)
        {
            // The action name is spelled UpdateCompositRetractionLengthOnTravel, but the handler
            // is chosen by the request type RequestUpdateCompositeRetractionLengthOnTravel. The
            // method name has no effect on dispatch.
            var response = await _mediator.Send(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateCompositeRetractionLengthOnToolChange(RequestsUpdateComposite.RequestUpdateCompositeRetractionLengthOnToolChange request)
        {
            // Retraction on tool change is a separate request type from retraction on travel. The
            // two are updated through different handlers.
            var response = await _mediator.Send(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateCompositeExtrusionSpeedP(RequestsUpdateComposite.RequestUpdateCompositeExtrusionSpeedP request)
        {
            var response = await _mediator.Send(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateCompositeExtraLengthP(RequestsUpdateComposite.RequestUpdateCompositeExtraLengthP request)
        {
            // The extra length and its on-tool-change variant below are distinct types, so each is
            // dispatched and handled separately.
            var response = await _mediator.Send(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateCompositeExtraLengthPOnToolChange(RequestsUpdateComposite.RequestUpdateCompositeExtraLengthPOnToolChange request)
        {
            var response = await _mediator.Send(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateCompositeRetractionSpeed(RequestsUpdateComposite.RequestUpdateCompositeRetractionSpeed request)
        {
            // Forwarded as bound. The speed value itself is not inspected here.
            var response = await _mediator.Send(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateCompositeExtraSpeedF(RequestsUpdateComposite.RequestUpdateCompositeExtrusionSpeedF request)
        {
            // The action is named UpdateCompositeExtraSpeedF, but it sends
            // RequestUpdateCompositeExtrusionSpeedF. The mediator routes by that type, so this
            // action reaches the handler for that request.
            var response = await _mediator.Send(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateCompositeZHopF(RequestsUpdateComposite.RequestUpdateCompositeZHopF request)
        {
            var response = await _mediator.Send(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateCompositeZHopFPauseAdhesion(RequestsUpdateComposite.RequestUpdateCompositeZHopFPauseAdhesion request)
        {
            // The pause-adhesion variant has its own request type, separate from the general value
            // sent by the action above.
            var response = await _mediator.Send(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateCompositeFinishIroningDistance(RequestsUpdateComposite.RequestUpdateCompositeFinishIroningDistance request)
        {
            var response = await _mediator.Send(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateCompositeLinearDensity(RequestsUpdateComposite.RequestUpdateCompositeLinearDensity request)
        {
            // Forwarded as bound. Any values derived from this one are not computed in the
            // controller.
            var response = await _mediator.Send(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateCompositeCostPerSpool(RequestsUpdateComposite.RequestUpdateCompositeCostPerSpool request)
        {
            // Fiber cost per spool has its own request type, distinct from the plastic cost per
            // spool further down.
            var response = await _mediator.Send(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateCompositeFiberSpoolLength(RequestsUpdateComposite.RequestUpdateCompositeFiberSpoolLength request)
        {
            var response = await _mediator.Send(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateCompositePrimingLineHeight(RequestsUpdateComposite.RequestUpdateCompositePrimingLineHeight request)
        {
            // Sent unchanged. The controller does not relate this height to the first-layers
            // height.
            var response = await _mediator.Send(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateCompositePlasticDensity(RequestsUpdateComposite.RequestUpdateCompositePlasticDensity request)
        {
            var response = await _mediator.Send(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateCompositePlasticCostPerSpool(RequestsUpdateComposite.RequestUpdateCompositePlasticCostPerSpool request)
        {
            // Plastic cost per spool is its own request type, separate from the fiber cost above.
            var response = await _mediator.Send(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateCompositePlasticSpoolWeight(RequestsUpdateComposite.RequestUpdateCompositePlasticSpoolWeight request)
        {
            var response = await _mediator.Send(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateCompositeDescription(RequestsUpdateComposite.RequestUpdateCompositeDescription request)
        {
            // Free-text description passes through as bound. Any length limit comes from the
            // server's default body size or from the handler.
            var response = await _mediator.Send(request);
            return Ok(response);
        }

        public async Task<IActionResult> UpdateCompositeVersion(RequestsUpdateComposite.RequestUpdateCompositeVersion request)
        {
            // Version is updated through the same pass-through shape as the other fields.
            var response = await _mediator.Send(request);
            return Ok(response);
        }

        // Commit Composite

        // Commit Name

        public async Task<IActionResult> CommitCompositeName(RequestCommitSettings request)
        {
            // The commit actions take the shared RequestCommitSettings body and keep only its Id.
            // The field to commit is fixed by which action is called, not by anything in the body.
            var response = await _mediator.Send(new RequestsCommitComposite.RequestCommitCompositeName(request.Id));
            return Ok(response);
        }

        public async Task<IActionResult> CommitCompositeFiberName(RequestCommitSettings request)
        {
            // Each commit request is constructed from the Id alone. A missing or default Id is
            // passed on as-is, and the handler must deal with it.
            var response = await _mediator.Send(new RequestsCommitComposite.RequestCommitCompositeFiberName(request.Id));
            return Ok(response);
        }

        public async Task<IActionResult> CommitCompositeFiberType(RequestCommitSettings request)
        {
            // Same Id-only mapping, aimed at the fiber type commit handler.
            var response = await _mediator.Send(new RequestsCommitComposite.RequestCommitCompositeFiberType(request.Id));
            return Ok(response);
        }

        public async Task<IActionResult> CommitCompositeFiberManufacturer(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestsCommitComposite.RequestCommitCompositeFiberManufacturer(request.Id));
            return Ok(response);
        }

        public async Task<IActionResult> CommitCompositePlasticName(RequestCommitSettings request)
        {
            // Plastic commits mirror the fiber ones above, one request type per field.
            var response = await _mediator.Send(new RequestsCommitComposite.RequestCommitCompositePlasticName(request.Id));
            return Ok(response);
        }

        public async Task<IActionResult> CommitCompositePlasticType(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestsCommitComposite.RequestCommitCompositePlasticType(request.Id));
            return Ok(response);
        }

        public async Task<IActionResult> CommitCompositePlasticManufacturer(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestsCommitComposite.RequestCommitCompositePlasticManufacturer(request.Id));
            return Ok(response);
        }

        public async Task<IActionResult> CommitCompositeColor(RequestCommitSettings request)
        {
            // Colour has its own commit type, paired with its update type.
            var response = await _mediator.Send(new RequestsCommitComposite.RequestCommitCompositeColor(request.Id));
            return Ok(response);
        }

        public async Task<IActionResult> CommitCompositeFiberDiameter(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestsCommitComposite.RequestCommitCompositeFiberDiameter(request.Id));
            return Ok(response);
        }

        public async Task<IActionResult> CommitCompositePlasticDiameter(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestsCommitComposite.RequestCommitCompositePlasticDiameter(request.Id));
            return Ok(response);
        }

        public async Task<IActionResult> CommitCompositeExtrusionMultiplierP(RequestCommitSettings request)
        {
            // The multiplier commit is independent of the other commits. Committing one field does
            // not commit any other through this controller.
            var response = await _mediator.Send(new RequestsCommitComposite.RequestCommitCompositeExtrusionMultiplierP(request.Id));
            return Ok(response);
        }

        public async Task<IActionResult> CommitCompositeTemperaturePrint(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestsCommitComposite.RequestCommitCompositeTemperaturePrint(request.Id));
            return Ok(response);
        }

        public async Task<IActionResult> CommitCompositeEnablePreheat(RequestCommitSettings request)
        {
            // Committing the preheat flag does not commit the preheat temperature. That needs the
            // next action, called separately.
            var response = await _mediator.Send(new RequestsCommitComposite.RequestCommitCompositeEnablePreheat(request.Id));
            return Ok(response);
        }

        public async Task<IActionResult> CommitCompositeTemperaturePreheat(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestsCommitComposite.RequestCommitCompositeTemperaturePreheat(request.Id));
            return Ok(response);
        }

        public async Task<IActionResult> CommitCompositeBedTemperature(RequestCommitSettings request)
        {
            // The bed temperature commit is separate from its first-layers variant further down.
            var response = await _mediator.Send(new RequestsCommitComposite.RequestCommitCompositeBedTemperature(request.Id));
            return Ok(response);
        }

        public async Task<IActionResult> CommitCompositeChamberTemperature(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestsCommitComposite.RequestCommitCompositeChamberTemperature(request.Id));
            return Ok(response);
        }

        public async Task<IActionResult> CommitCompositeTemperatureWait(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestsCommitComposite.RequestCommitCompositeTemperatureWait(request.Id));
            return Ok(response);
        }

        public async Task<IActionResult> CommitCompositeFirstLayersHeight(RequestCommitSettings request)
        {
            // Same Id-only mapping, for the first-layers height.
            var response = await _mediator.Send(new RequestsCommitComposite.RequestCommitCompositeFirstLayersHeight(request.Id));
            return Ok(response);
        }

        public async Task<IActionResult> CommitCompositeTemperatureOnFLs(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestsCommitComposite.RequestCommitCompositeTemperatureOnFLs(request.Id));
            return Ok(response);
        }

        public async Task<IActionResult> CommitCompositeBedTemperatureOnFLs(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestsCommitComposite.RequestCommitCompositeBedTemperatureOnFLs(request.Id));
            return Ok(response);
        }

        public async Task<IActionResult> CommitCompositeEnablePrintCooling(RequestCommitSettings request)
        {
            // The cooling flag commit is separate from the fan-speed commits that follow.
            var response = await _mediator.Send(new RequestsCommitComposite.RequestCommitCompositeEnablePrintCooling(request.Id));
            return Ok(response);
        }

        public async Task<IActionResult> CommitCompositeRegularFanSpeed(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestsCommitComposite.RequestCommitCompositeRegularFanSpeed(request.Id));
            return Ok(response);
        }

        public async Task<IActionResult> CommitCompositeFirstLayersFanHeight(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestsCommitComposite.RequestCommitCompositeFirstLayersFanHeight(request.Id));
            return Ok(response);
        }

        public async Task<IActionResult> CommitCompositeFirstLayersFanSpeed(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestsCommitComposite.RequestCommitCompositeFirstLayersFanSpeed(request.Id));
            return Ok(response);
        }

        public async Task<IActionResult> CommitCompositeRetractionLengthOnTravel(RequestCommitSettings request)
        {
            // The commit action name here matches its request type, unlike the corresponding
            // update action above.
            var response = await _mediator.Send(new RequestsCommitComposite.RequestCommitCompositeRetractionLengthOnTravel(request.Id));
            return Ok(response);
        }

        public async Task<IActionResult> CommitCompositeRetractionLengthOnToolChange(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestsCommitComposite.RequestCommitCompositeRetractionLengthOnToolChange(request.Id));
            return Ok(response);
        }

        public async Task<IActionResult> CommitCompositeExtrusionSpeedP(RequestCommitSettings request)
        {
            // Same Id-only mapping, for the extrusion speed commit.
            var response = await _mediator.Send(new RequestsCommitComposite.RequestCommitCompositeExtrusionSpeedP(request.Id));
            return Ok(response);
        }

        public async Task<IActionResult> CommitCompositeExtraLengthP(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestsCommitComposite.RequestCommitCompositeExtraLengthP(request.Id));
            return Ok(response);
        }

        public async Task<IActionResult> CommitCompositeExtraLengthPOnToolChange(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestsCommitComposite.RequestCommitCompositeExtraLengthPOnToolChange(request.Id));
            return Ok(response);
        }

        public async Task<IActionResult> CommitCompositeRetractionSpeed(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestsCommitComposite.RequestCommitCompositeRetractionSpeed(request.Id));
            return Ok(response);
        }

        public async Task<IActionResult> CommitCompositeExtraSpeedF(RequestCommitSettings request)
        {
            // The action is named CommitCompositeExtraSpeedF, but it sends
            // RequestCommitCompositeExtrusionSpeedF. Dispatch follows that type.
            var response = await _mediator.Send(new RequestsCommitComposite.RequestCommitCompositeExtrusionSpeedF(request.Id));
            return Ok(response);
        }

        public async Task<IActionResult> CommitCompositeZHopF(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestsCommitComposite.RequestCommitCompositeZHopF(request.Id));
            return Ok(response);
        }

        public async Task<IActionResult> CommitCompositeZHopFPauseAdhesion(RequestCommitSettings request)
        {
            // The pause-adhesion commit is distinct from the general commit above.
            var response = await _mediator.Send(new RequestsCommitComposite.RequestCommitCompositeZHopFPauseAdhesion(request.Id));
            return Ok(response);
        }

        public async Task<IActionResult> CommitCompositeFinishIroningDistance(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestsCommitComposite.RequestCommitCompositeFinishIroningDistance(request.Id));
            return Ok(response);
        }

        public async Task<IActionResult> CommitCompositeLinearDensity(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestsCommitComposite.RequestCommitCompositeLinearDensity(request.Id));
            return Ok(response);
        }

        public async Task<IActionResult> CommitCompositeCostPerSpool(RequestCommitSettings request)
        {
            // The fiber cost commit is independent of the plastic cost commit below.
            var response = await _mediator.Send(new RequestsCommitComposite.RequestCommitCompositeCostPerSpool(request.Id));
            return Ok(response);
        }

        public async Task<IActionResult> CommitCompositeFiberSpoolLength(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestsCommitComposite.RequestCommitCompositeFiberSpoolLength(request.Id));
            return Ok(response);
        }

        public async Task<IActionResult> CommitCompositePrimingLineHeight(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestsCommitComposite.RequestCommitCompositePrimingLineHeight(request.Id));
            return Ok(response);
        }

        public async Task<IActionResult> CommitCompositePlasticDensity(RequestCommitSettings request)
        {
            // Same Id-only mapping, for the plastic density commit.
            var response = await _mediator.Send(new RequestsCommitComposite.RequestCommitCompositePlasticDensity(request.Id));
            return Ok(response);
        }

        public async Task<IActionResult> CommitCompositePlasticCostPerSpool(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestsCommitComposite.RequestCommitCompositePlasticCostPerSpool(request.Id));
            return Ok(response);
        }

        public async Task<IActionResult> CommitCompositePlasticSpoolWeight(RequestCommitSettings request)
        {
            var response = await _mediator.Send(new RequestsCommitComposite.RequestCommitCompositePlasticSpoolWeight(request.Id));
            return Ok(response);
        }

        public async Task<IActionResult> CommitCompositeDescription(RequestCommitSettings request)
        {
            // The last per-field commit. As with the others, the handler's result is returned with
            // status 200 whatever it reports.
            var response = await _mediator.Send(new RequestsCommitComposite.RequestCommitCompositeDescription(request.Id));
            return Ok(response);
        }
    }
}
