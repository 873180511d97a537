/*
 * MediatR request that targets one slot by scoped id and gets a plain BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Slot;

public record RequestResetChangesSlot(ScopedId Id) : IRequest<BaseResponse>;
