/*
 * MediatR request that carries a slot's scoped id and a new index. It gets a plain BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Slot.RequestsUpdateSlot;

/// <summary>
/// Value is nullable, so null is a valid argument to send.
/// </summary>
public record RequestUpdateSlotIndex(ScopedId Id, int? Value) : IRequest<BaseResponse>;
