/*
 * MediatR request that carries a slot's scoped id and an optional SlotType value. It gets a plain
 * BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
using Aura2.Aura.Models.Enums;

namespace Aura.Monolith.API.Contract.Requests.Settings.Slot.RequestsUpdateSlot;

public record RequestUpdateSlotType(ScopedId Id, SlotType? Value) : IRequest<BaseResponse>;
