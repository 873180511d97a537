/*
 * Two MediatR requests importing a profile group from a file path for a company and user, both
 * answered with an ImportProfileGroupResponse.
 */
using System;
using MediatR;

using Aura.API.Contract.Internal.BaseResponse;

using Aura.Monolith.API.Contract.Responses;

namespace Aura.Monolith.API.Contract.Requests.Settings.ProfileGroup;

public record RequestImportProfileGroup(Guid CompanyId, Guid UserId, string FilePath, bool Overwrite) : IRequest<BaseResponse<ImportProfileGroupResponse>>;

/// <summary>
/// Unlike the request above, this variant takes no Overwrite flag.
/// </summary>
public record RequestImportProfileGroupAp(Guid CompanyId, Guid UserId, string FilePath) : IRequest<BaseResponse<ImportProfileGroupResponse>>;
