/*
 * MediatR request records for creating a profile group from an origin scoped id to a target scoped
 * id, for a given company and user.
 */
using System;
using MediatR;

using Aura.API.Contract.Internal.BaseResponse;
using Aura.API.Contract;

using Aura.Monolith.API.Contract.Responses;
using Aura.Models.DTO.Settings;


namespace Aura.Monolith.API.Contract.Requests.Settings.ProfileGroup;

public record RequestCreateProfileGroup(ScopedId OriginId, ScopedId TargetId, Guid CompanyId, Guid UserId, Guid? OriginalApTemplateId = null) : IRequest<BaseResponse>;

/// <summary>
/// Inner request wraps the outer one with its own user and company ids, and answers with a typed
/// profile group result rather than a plain BaseResponse.
/// </summary>
public record RequestCreateProfileGroupInner(Guid UserId, Guid CompanyId, RequestCreateProfileGroup Outer)
	: IRequest<BaseResponse<Aura.Models.DTO.Settings.ProfileGroupResponse>>;
