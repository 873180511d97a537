/*
 * A parameterless-beyond-Id MediatR request: sending it passes the ScopedId to its handler, and
 * the result comes back as a BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsCommitProfile;

public record RequestCommitProfileGenerateSupportTopInterface(ScopedId Id) : IRequest<BaseResponse>;
