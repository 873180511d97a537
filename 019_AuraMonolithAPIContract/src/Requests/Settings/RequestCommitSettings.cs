/*
 * MediatR request carrying a scoped id, answered with a plain BaseResponse that has no payload.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings;

public record RequestCommitSettings(
    ScopedId Id
) : IRequest<BaseResponse>;
