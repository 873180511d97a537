/*
 * Id-only MediatR request for committing the X offset; it carries no value of its own.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.ExtruderP.RequestsCommitExtruderP;

public record RequestCommitExtruderPOffsetX(ScopedId Id) : IRequest<BaseResponse>;
