/*
 * Defines a MediatR request carrying origin and target ScopedIds plus company and user Guids,
 * answered with a BaseResponse wrapping a ProfileGroupDTO.
 */
using System;
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.DTO.Settings;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.ProfileGroup;

public record RequestCopyProfileGroup
(
    ScopedId OriginId,
    ScopedId TargetId,
    Guid CompanyId,
    Guid UserId
) : IRequest<BaseResponse<ProfileGroupDTO>>;
