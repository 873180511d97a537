/*
 * MediatR request carrying user, company and outer settings; its reply is a BaseResponse wrapping
 * a CompositeDTO.
 */
using System;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.DTO.Settings;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Composite;

/// <summary>
/// OriginalApTemplateId may be omitted and then defaults to null.
/// </summary>
public record RequestCreateComposite(Guid UserId, Guid CompanyId, RequestCreateSettings Outer, Guid? OriginalApTemplateId = null)
    : IRequest<BaseResponse<CompositeDTO>>;
