/*
 * Create-settings payload: origin, target, company and user are required, while profile group,
 * type and template default to null.
 */
using System;
using Aura.API.Contract;

namespace Aura.Monolith.API.Contract.Requests.Settings;

public record RequestCreateSettings(ScopedId OriginId, ScopedId TargetId, Guid CompanyId, Guid UserId, Guid? ProfileGroupId = null, int? Type = null, Guid? OriginalApTemplateId = null);
