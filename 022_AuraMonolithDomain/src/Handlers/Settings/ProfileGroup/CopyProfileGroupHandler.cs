using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.DTO.Settings;
using Aura.Monolith.API.Contract.Requests.Settings.ProfileGroup;
using Aura.Monolith.Domain.Mappers;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.ProfileGroup;

/// <summary>
/// Handles duplicating an existing ProfileGroup (and its child profiles/profile materials).
///
/// NOTE: OriginId should always be provided.
///       If this is null, please use <see cref="CreateProfileGroupHandler"/> instead.
///
/// If target id is null, then the new profile group will get a new id.
/// </summary>
public class CopyProfileGroupHandler(ProfileGroupService _profileGroupService, ProfileGroupMapper _profileGroupMapper) : IRequestHandler<RequestCopyProfileGroup, BaseResponse<ProfileGroupDTO>>
{
    public async Task<BaseResponse<ProfileGroupDTO>> Handle(RequestCopyProfileGroup request, CancellationToken cancellationToken)
    {
        try
        {
            // Without a target id, a fresh Guid is scoped to the requesting company and user, so
            // each such call yields a separate new group.
            var targetId = request.TargetId ?? new ScopedId(Guid.NewGuid(), request.CompanyId, request.UserId);
            // Unlike the create handler, this path never checks whether origin and target are
            // equal before duplicating.
            var duplicatedProfileGroup = await _profileGroupService.DuplicateAsync(request.OriginId, targetId);
            var mappedDuplicatedProfileGroupDTO = _profileGroupMapper.Map(duplicatedProfileGroup);

            return new BaseResponse<ProfileGroupDTO>(true, mappedDuplicatedProfileGroupDTO);
        }
        catch (Exception ex)
        {
            // On failure the payload is null and only the exception message is kept.
            return new BaseResponse<ProfileGroupDTO>(false, null, ex.Message);
        }
    }
}
