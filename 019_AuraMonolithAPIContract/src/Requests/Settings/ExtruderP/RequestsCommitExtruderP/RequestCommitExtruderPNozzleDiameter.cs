/*
 * Same shape as the name commit: a MediatR request holding only an Id and answered with a
 * BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.ExtruderP.RequestsCommitExtruderP;

public record RequestCommitExtruderPNozzleDiameter(ScopedId Id) : IRequest<BaseResponse>;
