/*
 * Exposes the plastic settings over HTTP as thin POST-style actions, each turning the incoming
 * body into one MediatR request and answering with whatever the matching handler returns. Some
 * actions forward the bound object unchanged, so its type alone picks the handler. Others first
 * copy a few values (Id, UserId, CompanyId) into a new request type. The per-field work comes in
 * two families: update actions carry a field-specific request, and commit actions build a
 * field-specific commit request from nothing but an Id. The injected mediator is the only state,
 * and no order between actions is enforced here.
 */
using MediatR;
using Microsoft.AspNetCore.Mvc;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.DTO.Settings;
using Aura.Models.Limits;
using Aura.Monolith.API.Contract.Requests.Settings;
using Aura.Monolith.API.Contract.Requests.Settings.Plastic;
using Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsCommitPlastic;
using Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsUpdatePlastic;
using RequestsUpdatePlastic = Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsUpdatePlastic;
using Aura.Monolith.API.Contract.Responses;

namespace Aura.Monolith.API.Controllers.Settings;

/// <summary>
/// With [ApiController], complex parameters bind from the JSON body, and a model-validation failure
/// returns 400 before the action body runs. The [controller] token becomes Plastic, so
/// read-all-plastics is served at api/settings/Plastic/read-all-plastics.
/// </summary>
[ApiController]
[Route("api/settings/[controller]")]
public class PlasticController : ControllerBase
{
    /// <summary>
    /// This is the sole dependency; the constructor sets it once and every action reads it. Each
    /// action awaits exactly one Send on it and does no other work of its own.
    /// </summary>
    private readonly IMediator _mediator;

    /// <summary>
    /// Dependency injection supplies the mediator; its lifetime follows its registration, since the
    /// controller only stores the reference.
    /// </summary>
    public PlasticController(IMediator mediator)
    {
        _mediator = mediator;
    }

    [HttpPost]
    [Route("read-all-plastics")]
    public async Task<IActionResult> ReadAllPlastics(RequestReadSettings request)
    {
        // Only CompanyId and UserId from the body reach the handler, in that order; any other
        // RequestReadSettings values are dropped here.
        var response = await _mediator.Send(new RequestReadAllPlastics(request.CompanyId, request.UserId));
        // Ok always answers 200 with the handler's result serialized as the body, so a failure
        // reported inside that result still arrives with HTTP 200; only an exception escaping Send
        // changes the status.
        return Ok(response);
    }

    [HttpPost]
    [Route("get-plastic-limits")]
    public async Task<IActionResult> GetPlasticLimits()
    {
        // No body is bound; a fresh, empty RequestGetPlasticLimits is sent, so the result depends
        // only on the handler and never on caller input.
        var response = await _mediator.Send(new RequestGetPlasticLimits());
        return Ok(response);
    }

    [HttpPost]
    [Route("create-plastic")]
    public async Task<IActionResult> CreatePlastic(RequestCreateSettings request)
    {
        // Unlike ReadAllPlastics, this constructor takes UserId before CompanyId; if both have the
        // same type, swapping them would still compile, so keep the order. The whole settings body
        // is also passed, along with OriginalApTemplateId, so the handler can read every field the
        // client sent.
        var request2 = new RequestCreatePlastic(request.UserId, request.CompanyId, request, request.OriginalApTemplateId);

        var response = await _mediator.Send(request2);

        return Ok(response);
    }

    [HttpPost]
    [Route("export-plastic")]
    public async Task<IActionResult> ExportPlastic(RequestExportPlastic request)
    {
        // The bound body is itself the MediatR message, so adding fields to RequestExportPlastic
        // needs no change in this action.
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    [HttpPost]
    [Route("import-plastic")]
    public async Task<IActionResult> ImportPlastic(RequestImportPlastic request)
    {
        // This is the same pass-through as export: the handler registered for RequestImportPlastic
        // receives the body untouched.
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    [HttpPost]
    [Route("import-plastic-ap")]
    public async Task<IActionResult> ImportPlasticAp(RequestImportPlasticAp request)
    {
        // It binds RequestImportPlasticAp, a different type from import-plastic, so MediatR hands
        // it to a separate handler even though the action body is identical.
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    [HttpPost]
    [Route("overwrite-ap-plastic")]
    public async Task<IActionResult> OverwriteApPlastic(RequestOverwriteApPlastic request)
    {
        // The explicit type argument fixes the awaited result as
        // BaseResponse<ExportPlasticResponse>. RequestOverwriteApPlastic must convert to IRequest
        // of exactly that response type, or this call does not compile.
        var response = await _mediator.Send<BaseResponse<ExportPlasticResponse>>(request);
        return Ok(response);
    }

    [HttpPost]
    [Route("delete-plastic")]
    public async Task<IActionResult> DeletePlastic(RequestDeletePlastic request)
    {
        // The body is forwarded unchanged; whether anything was removed can only be read from the
        // returned response, because this action answers 200 whenever Send completes.
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    public async Task<IActionResult> FixChangesComposite(RequestCommitSettings request)
    {
        // Only Id is taken from the commit-settings body and wrapped in RequestFixChangesPlastic;
        // no other RequestCommitSettings value reaches the handler.
        var request2 = new RequestFixChangesPlastic(request.Id);
        var response = await _mediator.Send(request2);
        return Ok(response);
    }

    public async Task<IActionResult> ResetChangesComposite(RequestCommitSettings request)
    {
        // It takes the same Id-only input as the fix action but sends RequestResetChangesPlastic,
        // so the two differ only in which handler MediatR picks.
        var request2 = new RequestResetChangesPlastic(request.Id);
        var response = await _mediator.Send(request2);
        return Ok(response);
    }

    [HttpPost]
    [Route("update-plastic")]
    public async Task<IActionResult> UpdatePlastic(RequestUpdatePlastic request)
    {
        // Sends the whole-record update request as bound, while the region below sends one field's
        // request per action.
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    #region PlasticName

    /// <summary>
    /// This is the first per-field update action. Each one takes its own request type from the
    /// aliased namespace and passes it through untouched, so the parameter type alone decides which
    /// handler runs.
    /// </summary>
    [HttpPost]
    [Route("update-plastic-name")]
    public async Task<IActionResult> UpdatePlasticName(RequestsUpdatePlastic.RequestUpdatePlasticName request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    /// <summary>
    /// It is the same pass-through as the name update; CommitPlasticPlasticType later commits this
    /// field with just the record Id.
    /// </summary>
    public async Task<IActionResult> UpdatePlasticPlasticType(RequestsUpdatePlastic.RequestUpdatePlasticPlasticType request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    /// <summary>
    /// The manufacturer value travels inside its own request type; this action adds nothing to it
    /// before sending.
    /// </summary>
    public async Task<IActionResult> UpdatePlasticManufacturer(RequestsUpdatePlastic.RequestUpdatePlasticManufacturer request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    /// <summary>
    /// Color follows the same pattern. A new per-field update needs only a new request type, a
    /// handler for it and an action like this one.
    /// </summary>
    public async Task<IActionResult> UpdatePlasticColor(RequestsUpdatePlastic.RequestUpdatePlasticColor request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    #endregion PlasticName

    #region Profile

    /// <summary>
    /// This opens the profile fields; the filament diameter request goes to its handler unchanged
    /// and is committed separately by CommitPlasticFilamentDiameter.
    /// </summary>
    public async Task<IActionResult> UpdatePlasticFilamentDiameter(RequestsUpdatePlastic.RequestUpdatePlasticFilamentDiameter request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    /// <summary>
    /// Sends the ExtrusionMultiplierP request as bound; any range checks on the value rest with its
    /// handler or model validation, not with this action.
    /// </summary>
    public async Task<IActionResult> UpdatePlasticExtrusionMultiplierP(RequestsUpdatePlastic.RequestUpdatePlasticExtrusionMultiplierP request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }


    /// <summary>
    /// Each temperature field has its own request type, so changing print temperature never sends
    /// values for the other temperatures.
    /// </summary>
    public async Task<IActionResult> UpdatePlasticTemperaturePrint(RequestsUpdatePlastic.RequestUpdatePlasticTemperaturePrint request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    public async Task<IActionResult> UpdatePlasticTemperatureOnFLs(RequestsUpdatePlastic.RequestUpdatePlasticTemperatureOnFLs request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    public async Task<IActionResult> UpdatePlasticTemperatureWait(RequestsUpdatePlastic.RequestUpdatePlasticTemperatureWait request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    /// <summary>
    /// The preheat on/off flag and the preheat temperature below are separate requests, so a client
    /// that changes both makes two calls.
    /// </summary>
    public async Task<IActionResult> UpdatePlasticEnablePreheat(RequestsUpdatePlastic.RequestUpdatePlasticEnablePreheat request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    /// <summary>
    /// Sends the preheat temperature on its own, independent of the flag request above.
    /// </summary>
    public async Task<IActionResult> UpdatePlasticTemperaturePreheat(RequestsUpdatePlastic.RequestUpdatePlasticTemperaturePreheat request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    /// <summary>
    /// Bed and chamber temperatures are likewise separate messages, each reaching only the handler
    /// for its type.
    /// </summary>
    public async Task<IActionResult> UpdatePlasticBedTemperature(RequestsUpdatePlastic.RequestUpdatePlasticBedTemperature request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    public async Task<IActionResult> UpdatePlasticChamberTemperature(RequestsUpdatePlastic.RequestUpdatePlasticChamberTemperature request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    public async Task<IActionResult> UpdatePlasticBedTemperatureOnFLs(RequestsUpdatePlastic.RequestUpdatePlasticBedTemperatureOnFLs request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    /// <summary>
    /// Forwards the FirstLayersHeight request unchanged; its commit counterpart is
    /// CommitPlasticFirstLayersHeight.
    /// </summary>
    public async Task<IActionResult> UpdatePlasticFirstLayersHeight(RequestsUpdatePlastic.RequestUpdatePlasticFirstLayersHeight request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    /// <summary>
    /// The retraction speed and the two retraction lengths that follow are three distinct request
    /// types, updated one at a time.
    /// </summary>
    public async Task<IActionResult> UpdatePlasticRetractionSpeed(RequestsUpdatePlastic.RequestUpdatePlasticRetractionSpeed request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    public async Task<IActionResult> UpdatePlasticRetractionLengthOnTravel(RequestsUpdatePlastic.RequestUpdatePlasticRetractionLengthOnTravel request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    public async Task<IActionResult> UpdatePlasticRetractionLengthOnToolChange(RequestsUpdatePlastic.RequestUpdatePlasticRetractionLengthOnToolChange request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    /// <summary>
    /// The NoCrossing and OnCrossing minimum-travel values are sent by two actions, so each can be
    /// changed without touching the other.
    /// </summary>
    public async Task<IActionResult> UpdatePlasticRetractMinimumTravelNoCrossing(RequestsUpdatePlastic.RequestUpdatePlasticRetractMinimumTravelNoCrossing request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    public async Task<IActionResult> UpdatePlasticRetractMinimumTravelOnCrossing(RequestsUpdatePlastic.RequestUpdatePlasticRetractMinimumTravelOnCrossing request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    public async Task<IActionResult> UpdatePlasticCoastAtEndLength(RequestsUpdatePlastic.RequestUpdatePlasticCoastAtEndLength request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    public async Task<IActionResult> UpdatePlasticWipeNozzleLength(RequestsUpdatePlastic.RequestUpdatePlasticWipeNozzleLength request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    /// <summary>
    /// ExtrusionSpeedP, ExtraLengthP and its tool-change variant each keep their own request type
    /// and handler.
    /// </summary>
    public async Task<IActionResult> UpdatePlasticExtrusionSpeedP(RequestsUpdatePlastic.RequestUpdatePlasticExtrusionSpeedP request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    public async Task<IActionResult> UpdatePlasticExtraLengthP(RequestsUpdatePlastic.RequestUpdatePlasticExtraLengthP request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    public async Task<IActionResult> UpdatePlasticExtraLengthPOnToolChange(RequestsUpdatePlastic.RequestUpdatePlasticExtraLengthPOnToolChange request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    /// <summary>
    /// Forwards the ZhopP request exactly as bound.
    /// </summary>
    public async Task<IActionResult> UpdatePlasticZhopP(RequestsUpdatePlastic.RequestUpdatePlasticZhopP request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    /// <summary>
    /// The cooling flag and the fan height and speed fields after it are all separate requests;
    /// none of these actions reads another's value.
    /// </summary>
    public async Task<IActionResult> UpdatePlasticEnablePrintCooling(RequestsUpdatePlastic.RequestUpdatePlasticEnablePrintCooling request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    public async Task<IActionResult> UpdatePlasticFirstLayersFanHeight(RequestsUpdatePlastic.RequestUpdatePlasticFirstLayersFanHeight request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    public async Task<IActionResult> UpdatePlasticFirstLayersFanSpeed(RequestsUpdatePlastic.RequestUpdatePlasticFirstLayersFanSpeed request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    public async Task<IActionResult> UpdatePlasticRegularFanSpeed(RequestsUpdatePlastic.RequestUpdatePlasticRegularFanSpeed request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    public async Task<IActionResult> UpdatePlasticMaximumFanSpeed(RequestsUpdatePlastic.RequestUpdatePlasticMaximumFanSpeed request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    public async Task<IActionResult> UpdatePlasticLayerTimeForMaxCooling(RequestsUpdatePlastic.RequestUpdatePlasticLayerTimeForMaxCooling request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    /// <summary>
    /// Carries its own POST route, update-plastic-max-volumetric-speed, which pairs with
    /// commit-plastic-max-volumetric-speed further down.
    /// </summary>
    [HttpPost]
    [Route("update-plastic-max-volumetric-speed")]
    public async Task<IActionResult> UpdatePlasticMaxVolumetricSpeed(RequestsUpdatePlastic.RequestUpdatePlasticMaxVolumetricSpeed request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    /// <summary>
    /// The slow-down flag and its minimum print speed are sent as two independent requests.
    /// </summary>
    public async Task<IActionResult> UpdatePlasticEnableSlowDownAtShortPrintTimeLayer(RequestsUpdatePlastic.RequestUpdatePlasticEnableSlowDownAtShortPrintTimeLayer request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    public async Task<IActionResult> UpdatePlasticMinPrintSpeedForSlowDownAtShortPrintTimeLayer(RequestsUpdatePlastic.RequestUpdatePlasticMinPrintSpeedForSlowDownAtShortPrintTimeLayer request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    /// <summary>
    /// Density, cost per spool and spool weight each go through their own pass-through action; the
    /// controller does no arithmetic with them.
    /// </summary>
    public async Task<IActionResult> UpdatePlasticDensity(RequestsUpdatePlastic.RequestUpdatePlasticDensity request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    public async Task<IActionResult> UpdatePlasticCostPerSpool(RequestsUpdatePlastic.RequestUpdatePlasticCostPerSpool request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    public async Task<IActionResult> UpdatePlasticSpoolWeight(RequestsUpdatePlastic.RequestUpdatePlasticSpoolWeight request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    /// <summary>
    /// Forwards the description request unchanged; CommitPlasticDescription commits the same field
    /// by Id.
    /// </summary>
    public async Task<IActionResult> UpdatePlasticDescription(RequestsUpdatePlastic.RequestUpdatePlasticDescription request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    /// <summary>
    /// Sends the version request as bound, like every other per-field update.
    /// </summary>
    public async Task<IActionResult> UpdatePlasticVersion(RequestsUpdatePlastic.RequestUpdatePlasticVersion request)
    {
        var response = await _mediator.Send(request);
        return Ok(response);
    }

    #endregion Profile

    #region ChangesFixer

    public async Task<IActionResult> CommitPlasticName(RequestCommitSettings request)
    {
        // Each commit action reads only Id from RequestCommitSettings and wraps it in the
        // field-specific commit request. The field being committed is chosen by that request type,
        // not by anything in the body, so one body shape serves every field.
        var request2 = new RequestCommitPlasticName(request.Id);
        var response = await _mediator.Send(request2);
        return Ok(response);
    }

    public async Task<IActionResult> CommitPlasticPlasticType(RequestCommitSettings request)
    {
        // For example, a body with Id 7 becomes RequestCommitPlasticPlasticType(7), and its
        // handler is the one that runs.
        var request2 = new RequestCommitPlasticPlasticType(request.Id);
        var response = await _mediator.Send(request2);
        return Ok(response);
    }

    public async Task<IActionResult> CommitPlasticManufacturer(RequestCommitSettings request)
    {
        var request2 = new RequestCommitPlasticManufacturer(request.Id);
        var response = await _mediator.Send(request2);
        return Ok(response);
    }

    public async Task<IActionResult> CommitPlasticColor(RequestCommitSettings request)
    {
        var request2 = new RequestCommitPlasticColor(request.Id);
        var response = await _mediator.Send(request2);
        return Ok(response);
    }

    public async Task<IActionResult> CommitPlasticFilamentDiameter(RequestCommitSettings request)
    {
        // Only the Id crosses into the diameter commit request; any value to commit has to come
        // from the handler's side, not from this body.
        var request2 = new RequestCommitPlasticFilamentDiameter(request.Id);
        var response = await _mediator.Send(request2);
        return Ok(response);
    }

    public async Task<IActionResult> CommitPlasticExtrusionMultiplierP(RequestCommitSettings request)
    {
        var request2 = new RequestCommitPlasticExtrusionMultiplierP(request.Id);
        var response = await _mediator.Send(request2);
        return Ok(response);
    }

    public async Task<IActionResult> CommitPlasticTemperaturePrint(RequestCommitSettings request)
    {
        // The temperature commits mirror the temperature updates one-to-one, each wrapping the
        // same Id in its own type.
        var request2 = new RequestCommitPlasticTemperaturePrint(request.Id);
        var response = await _mediator.Send(request2);
        return Ok(response);
    }

    public async Task<IActionResult> CommitPlasticTemperatureOnFLs(RequestCommitSettings request)
    {
        var request2 = new RequestCommitPlasticTemperatureOnFLs(request.Id);
        var response = await _mediator.Send(request2);
        return Ok(response);
    }

    public async Task<IActionResult> CommitPlasticTemperatureWait(RequestCommitSettings request)
    {
        var request2 = new RequestCommitPlasticTemperatureWait(request.Id);
        var response = await _mediator.Send(request2);
        return Ok(response);
    }

    public async Task<IActionResult> CommitPlasticEnablePreheat(RequestCommitSettings request)
    {
        var request2 = new RequestCommitPlasticEnablePreheat(request.Id);
        var response = await _mediator.Send(request2);
        return Ok(response);
    }

    public async Task<IActionResult> CommitPlasticTemperaturePreheat(RequestCommitSettings request)
    {
        var request2 = new RequestCommitPlasticTemperaturePreheat(request.Id);
        var response = await _mediator.Send(request2);
        return Ok(response);
    }

    public async Task<IActionResult> CommitPlasticBedTemperature(RequestCommitSettings request)
    {
        // Bed temperature is committed on its own; committing one field sends no request for any
        // other.
        var request2 = new RequestCommitPlasticBedTemperature(request.Id);
        var response = await _mediator.Send(request2);
        return Ok(response);
    }

    public async Task<IActionResult> CommitPlasticChamberTemperature(RequestCommitSettings request)
    {
        var request2 = new RequestCommitPlasticChamberTemperature(request.Id);
        var response = await _mediator.Send(request2);
        return Ok(response);
    }

    public async Task<IActionResult> CommitPlasticBedTemperatureOnFLs(RequestCommitSettings request)
    {
        var request2 = new RequestCommitPlasticBedTemperatureOnFLs(request.Id);
        var response = await _mediator.Send(request2);
        return Ok(response);
    }

    public async Task<IActionResult> CommitPlasticFirstLayersHeight(RequestCommitSettings request)
    {
        var request2 = new RequestCommitPlasticFirstLayersHeight(request.Id);
        var response = await _mediator.Send(request2);
        return Ok(response);
    }

    public async Task<IActionResult> CommitPlasticRetractionSpeed(RequestCommitSettings request)
    {
        // The retraction commits follow the same Id-wrapping step, one request type per field.
        var request2 = new RequestCommitPlasticRetractionSpeed(request.Id);
        var response = await _mediator.Send(request2);
        return Ok(response);
    }

    public async Task<IActionResult> CommitPlasticRetractionLengthOnTravel(RequestCommitSettings request)
    {
        var request2 = new RequestCommitPlasticRetractionLengthOnTravel(request.Id);
        var response = await _mediator.Send(request2);
        return Ok(response);
    }

    public async Task<IActionResult> CommitPlasticRetractionLengthOnToolChange(RequestCommitSettings request)
    {
        var request2 = new RequestCommitPlasticRetractionLengthOnToolChange(request.Id);
        var response = await _mediator.Send(request2);
        return Ok(response);
    }

    public async Task<IActionResult> CommitPlasticRetractMinimumTravelNoCrossing(RequestCommitSettings request)
    {
        var request2 = new RequestCommitPlasticRetractMinimumTravelNoCrossing(request.Id);
        var response = await _mediator.Send(request2);
        return Ok(response);
    }

    public async Task<IActionResult> CommitPlasticRetractMinimumTravelOnCrossing(RequestCommitSettings request)
    {
        var request2 = new RequestCommitPlasticRetractMinimumTravelOnCrossing(request.Id);
        var response = await _mediator.Send(request2);
        return Ok(response);
    }

    public async Task<IActionResult> CommitPlasticCoastAtEndLength(RequestCommitSettings request)
    {
        var request2 = new RequestCommitPlasticCoastAtEndLength(request.Id);
        var response = await _mediator.Send(request2);
        return Ok(response);
    }

    public async Task<IActionResult> CommitPlasticWipeNozzleLength(RequestCommitSettings request)
    {
        var request2 = new RequestCommitPlasticWipeNozzleLength(request.Id);
        var response = await _mediator.Send(request2);
        return Ok(response);
    }

    public async Task<IActionResult> CommitPlasticExtrusionSpeedP(RequestCommitSettings request)
    {
        // The ExtrusionSpeedP commit pairs with UpdatePlasticExtrusionSpeedP above.
        var request2 = new RequestCommitPlasticExtrusionSpeedP(request.Id);
        var response = await _mediator.Send(request2);
        return Ok(response);
    }

    public async Task<IActionResult> CommitPlasticExtraLengthP(RequestCommitSettings request)
    {
        var request2 = new RequestCommitPlasticExtraLengthP(request.Id);
        var response = await _mediator.Send(request2);
        return Ok(response);
    }

    public async Task<IActionResult> CommitPlasticExtraLengthPOnToolChange(RequestCommitSettings request)
    {
        var request2 = new RequestCommitPlasticExtraLengthPOnToolChange(request.Id);
        var response = await _mediator.Send(request2);
        return Ok(response);
    }

    public async Task<IActionResult> CommitPlasticZhopP(RequestCommitSettings request)
    {
        var request2 = new RequestCommitPlasticZhopP(request.Id);
        var response = await _mediator.Send(request2);
        return Ok(response);
    }

    public async Task<IActionResult> CommitPlasticEnablePrintCooling(RequestCommitSettings request)
    {
        // The cooling-flag commit is sent alone, independent of the fan speed commits that follow.
        var request2 = new RequestCommitPlasticEnablePrintCooling(request.Id);
        var response = await _mediator.Send(request2);
        return Ok(response);
    }

    public async Task<IActionResult> CommitPlasticFirstLayersFanHeight(RequestCommitSettings request)
    {
        var request2 = new RequestCommitPlasticFirstLayersFanHeight(request.Id);
        var response = await _mediator.Send(request2);
        return Ok(response);
    }

    public async Task<IActionResult> CommitPlasticFirstLayersFanSpeed(RequestCommitSettings request)
    {
        var request2 = new RequestCommitPlasticFirstLayersFanSpeed(request.Id);
        var response = await _mediator.Send(request2);
        return Ok(response);
    }

    public async Task<IActionResult> CommitPlasticRegularFanSpeed(RequestCommitSettings request)
    {
        var request2 = new RequestCommitPlasticRegularFanSpeed(request.Id);
        var response = await _mediator.Send(request2);
        return Ok(response);
    }

    public async Task<IActionResult> CommitPlasticMaximumFanSpeed(RequestCommitSettings request)
    {
        var request2 = new RequestCommitPlasticMaximumFanSpeed(request.Id);
        var response = await _mediator.Send(request2);
        return Ok(response);
    }

    public async Task<IActionResult> CommitPlasticLayerTimeForMaxCooling(RequestCommitSettings request)
    {
        var request2 = new RequestCommitPlasticLayerTimeForMaxCooling(request.Id);
        var response = await _mediator.Send(request2);
        return Ok(response);
    }

    [HttpPost]
    [Route("commit-plastic-max-volumetric-speed")]
    public async Task<IActionResult> CommitPlasticMaxVolumetricSpeed(RequestCommitSettings request)
    {
        // Reachable at its own POST route. Like the other commits it drops every body value except
        // Id before sending RequestCommitPlasticMaxVolumetricSpeed.
        var request2 = new RequestCommitPlasticMaxVolumetricSpeed(request.Id);
        var response = await _mediator.Send(request2);
        return Ok(response);
    }

    public async Task<IActionResult> CommitPlasticEnableSlowDownAtShortPrintTimeLayer(RequestCommitSettings request)
    {
        // The slow-down flag and its minimum speed are committed by two separate requests,
        // matching their two update actions.
        var request2 = new RequestCommitPlasticEnableSlowDownAtShortPrintTimeLayer(request.Id);
        var response = await _mediator.Send(request2);
        return Ok(response);
    }

    public async Task<IActionResult> CommitPlasticMinPrintSpeedForSlowDownAtShortPrintTimeLayer(RequestCommitSettings request)
    {
        var request2 = new RequestCommitPlasticMinPrintSpeedForSlowDownAtShortPrintTimeLayer(request.Id);
        var response = await _mediator.Send(request2);
        return Ok(response);
    }

    public async Task<IActionResult> CommitPlasticDensity(RequestCommitSettings request)
    {
        // Density is committed from the Id alone and answered with Ok like every action here.
        var request2 = new RequestCommitPlasticDensity(request.Id);
        var response = await _mediator.Send(request2);
        return Ok(response);
    }

    public async Task<IActionResult> CommitPlasticCostPerSpool(RequestCommitSettings request)
    {
        var request2 = new RequestCommitPlasticCostPerSpool(request.Id);
        var response = await _mediator.Send(request2);
        return Ok(response);
    }

    public async Task<IActionResult> CommitPlasticSpoolWeight(RequestCommitSettings request)
    {
        var request2 = new RequestCommitPlasticSpoolWeight(request.Id);
        var response = await _mediator.Send(request2);
        return Ok(response);
    }

    public async Task<IActionResult> CommitPlasticDescription(RequestCommitSettings request)
    {
        // This is the last commit action. Its result is returned as the 200 body, so the caller
        // learns the outcome only from the response content.
        var request2 = new RequestCommitPlasticDescription(request.Id);
        var response = await _mediator.Send(request2);
        return Ok(response);
    }

    #endregion ChangesFixer
}
