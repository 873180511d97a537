/*
 * Id-only MediatR request for committing the Y offset, answered with a BaseResponse by its
 * handler.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.ExtruderP.RequestsCommitExtruderP;

public record RequestCommitExtruderPOffsetY(ScopedId Id) : IRequest<BaseResponse>;
