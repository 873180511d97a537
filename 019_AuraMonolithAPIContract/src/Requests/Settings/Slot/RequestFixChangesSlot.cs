/*
 * MediatR request carrying only a slot's scoped id, answered by BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Slot;

public record RequestFixChangesSlot(ScopedId Id) : IRequest<BaseResponse>;
