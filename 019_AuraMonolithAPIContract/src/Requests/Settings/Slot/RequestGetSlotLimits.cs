/*
 * Parameterless MediatR request whose answer wraps SlotLimits in BaseResponse.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.Limits;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Slot;

public record RequestGetSlotLimits : IRequest<BaseResponse<SlotLimits>>;
