/*
 * Routes profile group operations under api/settings/ProfileGroup, each as a POST whose body is
 * forwarded to a mediator handler. Most actions send the bound request object unchanged and name
 * the expected response type explicitly. The request type must therefore declare that response, or
 * the code will not compile. Creation is the exception, because it first wraps the body in an
 * inner command. Results are returned inside Ok, and any success or error detail travels in the
 * BaseResponse payload.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.DTO.Settings;
using Aura.Monolith.API.Contract.Requests.Settings;
using Aura.Monolith.API.Contract.Requests.Settings.ProfileGroup;
using Aura.Monolith.API.Contract.Responses;
using MediatR;
using Microsoft.AspNetCore.Mvc;

namespace Aura.Monolith.API.Controllers.Settings;

[ApiController]
[Route("api/settings/[controller]")]
public class ProfileGroupController : ControllerBase
{
    /// <summary>
    /// Set once by constructor injection and shared by all actions; the controller holds no other
    /// state.
    /// </summary>
    private readonly IMediator _mediator;

    public ProfileGroupController(IMediator mediator)
    {
        _mediator = mediator;
    }

    /// <summary>
    /// Reading is a POST with a body like every other action here, and the list comes back as
    /// ProfileGroupDTOs.
    /// </summary>
    [HttpPost("read-all-profile-groups")]
    public async Task<IActionResult> ReadAllProfileGroups(RequestReadAllProfileGroups request)
    {
        var response =
            await _mediator.Send<BaseResponse<ProfileGroupDTOs>>(request);
        return Ok(response);
    }

    [HttpPost("create-profile-group")]
    public async Task<IActionResult> CreateProfileGroup(
        RequestCreateProfileGroup request)
    {
        // UserId and CompanyId are taken out of the body and passed as separate arguments
        // alongside the whole original request, so the handler receives them next to the payload.
        var inner = new RequestCreateProfileGroupInner(
            request.UserId, request.CompanyId, request);
        var response =
            await _mediator.Send<BaseResponse<ProfileGroupResponse>>(inner);
        return Ok(response);
    }

    [HttpPost("export-profile-group")]
    public async Task<IActionResult> ExportProfileGroup(
        RequestExportProfileGroup request)
    {
        var response =
            await _mediator.Send<BaseResponse<ExportProfileGroupResponse>>(
                request);
        return Ok(response);
    }

    [HttpPost("import-profile-group")]
    public async Task<IActionResult> ImportProfileGroup(
        RequestImportProfileGroup request)
    {
        var response =
            await _mediator.Send<BaseResponse<ImportProfileGroupResponse>>(
                request);
        return Ok(response);
    }

    [HttpPost("import-profile-group-ap")]
    public async Task<IActionResult> ImportProfileGroupAp(
        RequestImportProfileGroupAp request)
    {
        var response =
            await _mediator.Send<BaseResponse<ImportProfileGroupResponse>>(
                request);
        return Ok(response);
    }

    /// <summary>
    /// Overwriting replies with the same ExportProfileGroupResponse type as export, so callers can
    /// read both results with one contract.
    /// </summary>
    [HttpPost("overwrite-ap-profile-group-profiles")]
    public async Task<IActionResult> OverwriteApProfileGroupProfiles(
        RequestOverwriteApProfileGroupProfiles request)
    {
        var response =
            await _mediator.Send<BaseResponse<ExportProfileGroupResponse>>(
                request);
        return Ok(response);
    }

    [HttpPost("delete-profile-group")]
    public async Task<IActionResult> DeleteProfileGroup(
        RequestDeleteProfileGroup request)
    {
        var response =
            await _mediator.Send<BaseResponse>(request);
        return Ok(response);
    }

    [HttpPost("update-profile-group-name")]
    public async Task<IActionResult> UpdateProfileGroupName(
        RequestUpdateProfileGroupName request)
    {
        var response =
            await _mediator.Send<BaseResponse>(request);
        return Ok(response);
    }

    /// <summary>
    /// Copying returns the group as a single ProfileGroupDTO, unlike creation, which returns
    /// ProfileGroupResponse.
    /// </summary>
    [HttpPost("copy-profile-group")]
    public async Task<IActionResult> CopyProfileGroup(
        RequestCopyProfileGroup request)
    {
        var response =
            await _mediator.Send<BaseResponse<ProfileGroupDTO>>(
                request);
        return Ok(response);
    }
}
