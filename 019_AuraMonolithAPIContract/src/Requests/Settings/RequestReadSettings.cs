/*
 * Read-settings payload naming origin and target scopes plus company and user.
 */
using System;
using Aura.API.Contract;

namespace Aura.Monolith.API.Contract.Requests.Settings;

public record RequestReadSettings(ScopedId OriginId, ScopedId TargetId, Guid CompanyId, Guid UserId);
