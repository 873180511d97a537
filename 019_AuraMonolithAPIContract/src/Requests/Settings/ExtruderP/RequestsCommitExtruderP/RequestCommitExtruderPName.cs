/*
 * Declares a MediatR request for committing the extruder name; it holds only a ScopedId and
 * expects a BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.ExtruderP.RequestsCommitExtruderP;

public record RequestCommitExtruderPName(ScopedId Id) : IRequest<BaseResponse>;
