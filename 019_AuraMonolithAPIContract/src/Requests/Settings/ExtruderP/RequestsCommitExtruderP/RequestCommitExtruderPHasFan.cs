/*
 * A MediatR commit request that carries only a ScopedId and no has-fan flag, answered by a plain
 * BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.ExtruderP.RequestsCommitExtruderP;

public record RequestCommitExtruderPHasFan(ScopedId Id) : IRequest<BaseResponse>;
