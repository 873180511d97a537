/*
 * Two slot-creation MediatR requests; the inner one holds its own user and company ids beside the
 * wrapped outer request.
 */
using System;
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Slot;

public record RequestCreateSlot(ScopedId ParentId, Guid CompanyId, Guid UserId) : IRequest<BaseResponse>;

public record RequestCreateSlotInner(Guid UserId, Guid CompanyId, RequestCreateSlot Outer) : IRequest<BaseResponse>;
