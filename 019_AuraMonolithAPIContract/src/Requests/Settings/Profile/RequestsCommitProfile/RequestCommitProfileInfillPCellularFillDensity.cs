/*
 * A positional record used as a MediatR request, holding just a ScopedId; two instances with the
 * same Id compare equal by record semantics.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsCommitProfile;

public record RequestCommitProfileInfillPCellularFillDensity(ScopedId Id) : IRequest<BaseResponse>;
