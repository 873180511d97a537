/*
 * MediatR request that targets a slot's index by scoped id and gets a payload-free BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Slot.RequestsCommitSlot;

public record RequestCommitSlotIndex(ScopedId Id) : IRequest<BaseResponse>;
