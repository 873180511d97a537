/*
 * Exposes profile settings over HTTP as a thin pass-through to MediatR. Each action either takes a
 * request bound from the call or builds one, sends it through the injected IMediator, awaits the
 * handler's BaseResponse and returns it inside a 200 OK. The class does no mapping and holds no
 * state beyond the mediator reference; the handler registered for each request type does the real
 * work. The read actions return typed payloads (profile DTO collections or ProfileLimits), while
 * the update and commit actions return a plain BaseResponse. Because every result goes through Ok,
 * the HTTP status stays 200 whatever the handler put into the BaseResponse.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.DTO.Settings;
using Aura.Models.Limits;
using Aura.Monolith.API.Contract.Requests.Settings;
using Aura.Monolith.API.Contract.Requests.Settings.Profile;
using Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;
using Aura.Monolith.API.Contract.Responses;
using MediatR;
using Microsoft.AspNetCore.Mvc;
namespace Aura.Monolith.API.Controllers.Settings
{
    [ApiController]
    [Route("api/settings/[controller]")]
    public partial class ProfileController : ControllerBase
    {
        /// <summary>
        /// This is the controller's only field. It is set once by the constructor and read by every
        /// action, so nothing carries over between requests.
        /// </summary>
        private readonly IMediator _mediator;
        /// <summary>
        /// ASP.NET Core supplies the mediator from dependency injection each time it creates the
        /// controller for a request.
        /// </summary>
        public ProfileController(IMediator mediator)
        {
            _mediator = mediator;
        }
        /// <summary>
        /// The route resolves to POST api/settings/profile/read-all-profiles, because [controller]
        /// takes the class name without its Controller suffix. With [ApiController], the complex
        /// request parameter is bound from the JSON body, and failed model validation returns 400
        /// before the action runs.
        /// </summary>
        [HttpPost("read-all-profiles")]
        public async Task<IActionResult> ReadAllProfiles(RequestReadAllProfiles request)
        {
            // MediatR infers the response type from the request's IRequest<T> declaration, so this
            // assignment only compiles while RequestReadAllProfiles declares
            // BaseResponse<ProfileDTOs> as its response.
            BaseResponse<ProfileDTOs> result = await _mediator.Send(request);
            // Ok serializes the whole BaseResponse envelope with status 200. An exception thrown
            // by Send is not caught here, so it leaves the action before this line is reached.
            return Ok(result);
        }

        /// <summary>
        /// This follows the same pass-through as ReadAllProfiles, with its own request type,
        /// payload type and route segment.
        /// </summary>
        [HttpPost("read-all-speedy-profiles")]
        public async Task<IActionResult> ReadAllSpeedyProfiles(RequestReadAllSpeedyProfiles request)
        {
            BaseResponse<SpeedyProfileDTOs> result = await _mediator.Send(request);
            return Ok(result);
        }

        /// <summary>
        /// The method and types are spelled ReinForced, while the route string is written
        /// separately in lowercase, so renaming the C# members leaves the URL clients call
        /// unchanged.
        /// </summary>
        [HttpPost("read-all-reinforced-profiles")]
        public async Task<IActionResult> ReadAllReinForcedProfiles(RequestReadAllReinForcedProfiles request)
        {
            BaseResponse<ReinForcedProfileDTOs> result = await _mediator.Send(request);
            return Ok(result);
        }

        /// <summary>
        /// The four read actions differ only in request type, payload type and route text, so
        /// another variant would copy this shape.
        /// </summary>
        [HttpPost("read-all-fortified-profiles")]
        public async Task<IActionResult> ReadAllFortifiedProfiles(RequestReadAllFortifiedProfiles request)
        {
            BaseResponse<FortifiedProfileDTOs> result = await _mediator.Send(request);
            return Ok(result);
        }

        /// <summary>
        /// Updates return the non-generic BaseResponse, so no typed payload comes back from the
        /// handler.
        /// </summary>
        [HttpPost("update-speedy-profile")]
        public async Task<IActionResult> UpdateSpeedyProfile(RequestUpdateSpeedyProfile request)
        {
            BaseResponse result = await _mediator.Send(request);
            return Ok(result);
        }

        [HttpPost("update-reinforced-profile")]
        public async Task<IActionResult> UpdateReinForcedProfile(RequestUpdateReinForcedProfile request)
        {
            BaseResponse result = await _mediator.Send(request);
            return Ok(result);
        }

        [HttpPost("update-fortified-profile")]
        public async Task<IActionResult> UpdateFortifiedProfile(RequestUpdateFortifiedProfile request)
        {
            BaseResponse result = await _mediator.Send(request);
            return Ok(result);
        }


        /// <summary>
        /// The action takes no parameter, so no request body is read, and a new, empty
        /// RequestGetProfileLimits is sent on every call.
        /// </summary>
        [HttpPost("get-profile-limits")]
        public async Task<IActionResult> GetProfileLimits()
        {
            BaseResponse<ProfileLimits> result = await _mediator.Send(new RequestGetProfileLimits());
            return Ok(result);
        }

        /// <summary>
        /// This action and every one after it has no HTTP-method or route attribute of its own, so
        /// each takes only the class template api/settings/profile, with no action-specific path
        /// segment.
        /// </summary>
        public async Task<IActionResult> FixChangesProfile(RequestCommitSettings request)
        {
            // Only request.Id is forwarded, and every other member of RequestCommitSettings is
            // dropped. The handler is chosen by the type of the new request, not by the type of
            // the bound one.
            BaseResponse result = await _mediator.Send(new RequestFixChangesProfile(request.Id));
            return Ok(result);
        }

        /// <summary>
        /// This takes the same input as FixChangesProfile but sends RequestResetChangesProfile, so
        /// the id picks the target and the request type picks the handler.
        /// </summary>
        public async Task<IActionResult> ResetChangesProfile(RequestCommitSettings request)
        {
            BaseResponse result = await _mediator.Send(new RequestResetChangesProfile(request.Id));
            return Ok(result);
        }


        /// <summary>
        /// These are the Setup counterparts of the previous pair. They take the same id-only input
        /// but are dispatched as the ...ProfileSetup request types, which reach different handlers.
        /// </summary>
        public async Task<IActionResult> FixChangesSetupProfile(RequestCommitSettings request)
        {
            BaseResponse result = await _mediator.Send(new RequestFixChangesProfileSetup(request.Id));
            return Ok(result);
        }

        public async Task<IActionResult> ResetChangesSetupProfile(RequestCommitSettings request)
        {
            BaseResponse result = await _mediator.Send(new RequestResetChangesProfileSetup(request.Id));
            return Ok(result);
        }

        /// <summary>
        /// From here on, each update sends its bound request unchanged, so any range or null check
        /// on the new value belongs to validation attributes or to the handler.
        /// </summary>
        public async Task<IActionResult> UpdateProfileGenerateBrim(RequestUpdateProfileGenerateBrim request)
        {
            BaseResponse result = await _mediator.Send(request);
            return Ok(result);
        }

        /// <summary>
        /// Each setting has its own request type, which lets MediatR route it to a dedicated
        /// handler instead of one handler parsing a field name.
        /// </summary>
        public async Task<IActionResult> UpdateProfileGenerateBrimInHoles(RequestUpdateProfileGenerateBrimInHoles request)
        {
            BaseResponse result = await _mediator.Send(request);
            return Ok(result);
        }

        public async Task<IActionResult> UpdateProfileBrimEWCoeff(RequestUpdateProfileBrimEWCoeff request)
        {
            BaseResponse result = await _mediator.Send(request);
            return Ok(result);
        }

        /// <summary>
        /// The remaining brim updates keep the same one-request-per-field pattern, so adding a brim
        /// setting needs a new request type, a handler and an action.
        /// </summary>
        public async Task<IActionResult> UpdateProfileBrimExtrusionMultP(RequestUpdateProfileBrimExtrusionMultP request)
        {
            BaseResponse result = await _mediator.Send(request);
            return Ok(result);
        }

        public async Task<IActionResult> UpdateProfileBrimLoops(RequestUpdateProfileBrimLoops request)
        {
            BaseResponse result = await _mediator.Send(request);
            return Ok(result);
        }

        public async Task<IActionResult> UpdateProfileBrimDistanceToPart(RequestUpdateProfileBrimDistanceToPart request)
        {
            BaseResponse result = await _mediator.Send(request);
            return Ok(result);
        }

        /// <summary>
        /// The InfillFCellular settings start here, and each field is again sent as its own request
        /// type.
        /// </summary>
        public async Task<IActionResult> UpdateProfileInfillFCellularEW(RequestUpdateProfileInfillFCellularEW request)
        {
            BaseResponse result = await _mediator.Send(request);
            return Ok(result);
        }

        public async Task<IActionResult> UpdateProfileInfillFCellularExtrusionFPercent(RequestUpdateProfileInfillFCellularExtrusionFPercent request)
        {
            BaseResponse result = await _mediator.Send(request);
            return Ok(result);
        }

        public async Task<IActionResult> UpdateProfileInfillFCellularSpeedCoeff(RequestUpdateProfileInfillFCellularSpeedCoeff request)
        {
            BaseResponse result = await _mediator.Send(request);
            return Ok(result);
        }

        public async Task<IActionResult> UpdateProfileInfillFCellularMinSegmentLength(RequestUpdateProfileInfillFCellularMinSegmentLength request)
        {
            BaseResponse result = await _mediator.Send(request);
            return Ok(result);
        }

        /// <summary>
        /// ExtendIntoPerimeters follows the same pass-through as the other InfillFCellular updates,
        /// and nothing here treats it differently.
        /// </summary>
        public async Task<IActionResult> UpdateProfileInfillFCellularExtendIntoPerimeters(RequestUpdateProfileInfillFCellularExtendIntoPerimeters request)
        {
            BaseResponse result = await _mediator.Send(request);
            return Ok(result);
        }

        /// <summary>
        /// The InfillPCellular settings start here. They are distinct request types from the
        /// InfillFCellular ones, so their handlers are registered separately.
        /// </summary>
        public async Task<IActionResult> UpdateProfileInfillPCellularExtrusionMultP(RequestUpdateProfileInfillPCellularExtrusionMultP request)
        {
            BaseResponse result = await _mediator.Send(request);
            return Ok(result);
        }

        public async Task<IActionResult> UpdateProfileInfillPCellularEWCoeff(RequestUpdateProfileInfillPCellularEWCoeff request)
        {
            BaseResponse result = await _mediator.Send(request);
            return Ok(result);
        }


        /// <summary>
        /// FillType, FillDensity, FillAngle and FillAngleStep are all forwarded untouched, so any
        /// relationship between angle and step is left to the handlers.
        /// </summary>
        public async Task<IActionResult> UpdateProfileInfillPCellularFillType(RequestUpdateProfileInfillPCellularFillType request)
        {
            BaseResponse result = await _mediator.Send(request);
            return Ok(result);
        }

        public async Task<IActionResult> UpdateProfileInfillPCellularFillDensity(RequestUpdateProfileInfillPCellularFillDensity request)
        {
            BaseResponse result = await _mediator.Send(request);
            return Ok(result);
        }

        public async Task<IActionResult> UpdateProfileInfillPCellularFillAngle(RequestUpdateProfileInfillPCellularFillAngle request)
        {
            BaseResponse result = await _mediator.Send(request);
            return Ok(result);
        }

        public async Task<IActionResult> UpdateProfileInfillPCellularFillAngleStep(RequestUpdateProfileInfillPCellularFillAngleStep request)
        {
            BaseResponse result = await _mediator.Send(request);
            return Ok(result);
        }

        public async Task<IActionResult> UpdateProfileInfillPCellularSpeed(RequestUpdateProfileInfillPCellularSpeed request)
        {
            BaseResponse result = await _mediator.Send(request);
            return Ok(result);
        }

        /// <summary>
        /// The Inset0 settings are grouped by the request names only; the controller applies no
        /// ordering or coupling between these calls.
        /// </summary>
        public async Task<IActionResult> UpdateProfileInset0ExtrusionMultP(RequestUpdateProfileInset0ExtrusionMultP request)
        {
            BaseResponse result = await _mediator.Send(request);
            return Ok(result);
        }

        public async Task<IActionResult> UpdateProfileInset0EWCoeff(RequestUpdateProfileInset0EWCoeff request)
        {
            BaseResponse result = await _mediator.Send(request);
            return Ok(result);
        }

        public async Task<IActionResult> UpdateProfileInset0Count(RequestUpdateProfileInset0Count request)
        {
            BaseResponse result = await _mediator.Send(request);
            return Ok(result);
        }

        public async Task<IActionResult> UpdateProfileInset0Speed(RequestUpdateProfileInset0Speed request)
        {
            BaseResponse result = await _mediator.Send(request);
            return Ok(result);
        }

        /// <summary>
        /// The contour and holes expansion updates are separate requests, so a client changing both
        /// sends two calls and gets two BaseResponses.
        /// </summary>
        public async Task<IActionResult> UpdateProfileOuterContourExpansion(RequestUpdateProfileOuterContourExpansion request)
        {
            BaseResponse result = await _mediator.Send(request);
            return Ok(result);
        }

        public async Task<IActionResult> UpdateProfileHolesExpansion(RequestUpdateProfileHolesExpansion request)
        {
            BaseResponse result = await _mediator.Send(request);
            return Ok(result);
        }

        /// <summary>
        /// The FL updates follow the same pattern, with one action and one request type per field.
        /// </summary>
        public async Task<IActionResult> UpdateProfileFLExtrusionMultP(RequestUpdateProfileFLExtrusionMultP request)
        {
            BaseResponse result = await _mediator.Send(request);
            return Ok(result);
        }

        public async Task<IActionResult> UpdateProfileFLEWCoeffToNormal(RequestUpdateProfileFLEWCoeffToNormal request)
        {
            BaseResponse result = await _mediator.Send(request);
            return Ok(result);
        }

        public async Task<IActionResult> UpdateProfileFLThickness(RequestUpdateProfileFLThickness request)
        {
            BaseResponse result = await _mediator.Send(request);
            return Ok(result);
        }

        public async Task<IActionResult> UpdateProfileFLSpeed(RequestUpdateProfileFLSpeed request)
        {
            BaseResponse result = await _mediator.Send(request);
            return Ok(result);
        }

        /// <summary>
        /// The top and bottom interface toggles and their layer counts are separate requests, so a
        /// toggle and its count are stored by independent calls.
        /// </summary>
        public async Task<IActionResult> UpdateProfileGenerateSupportTopInterface(RequestUpdateProfileGenerateSupportTopInterface request)
        {
            BaseResponse result = await _mediator.Send(request);
            return Ok(result);
        }

        public async Task<IActionResult> UpdateProfileGenerateSupportBottomInterface(RequestUpdateProfileGenerateSupportBottomInterface request)
        {
            BaseResponse result = await _mediator.Send(request);
            return Ok(result);
        }

        public async Task<IActionResult> UpdateProfileSupportTopInterfaceLayerCount(RequestUpdateProfileSupportTopInterfaceLayerCount request)
        {
            BaseResponse result = await _mediator.Send(request);
            return Ok(result);
        }

        public async Task<IActionResult> UpdateProfileSupportBottomInterfaceLayerCount(RequestUpdateProfileSupportBottomInterfaceLayerCount request)
        {
            BaseResponse result = await _mediator.Send(request);
            return Ok(result);
        }

        /// <summary>
        /// The Multr spelling in the method and request names is kept as declared, because MediatR
        /// dispatches on this parameter's exact type.
        /// </summary>
        public async Task<IActionResult> UpdateProfileSupportInterfaceExtrusionMultrP(RequestUpdateProfileSupportInterfaceExtrusionMultrP request)
        {
            BaseResponse result = await _mediator.Send(request);
            return Ok(result);
        }
    }
}
