/*
 * MediatR request with a single ScopedId field; its handler replies with a BaseResponse carrying
 * no typed data.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.ExtruderC.RequestsCommitExtruderC;

public record RequestCommitExtruderCNozzleContactRadius(ScopedId Id) : IRequest<BaseResponse>;
