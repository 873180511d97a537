/*
 * Declares a MediatR request pairing a source ScopedId with an optional target ScopedId and an
 * export path, answered with an ExportProfileGroupResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;

namespace Aura.Monolith.API.Contract.Requests.Settings.ProfileGroup
{
    public record RequestOverwriteApProfileGroupProfiles(ScopedId SourceProfileGroupId, ScopedId? TargetApProfileGroupId, string ExportPath) : MediatR.IRequest<BaseResponse<ExportProfileGroupResponse>>;
}
