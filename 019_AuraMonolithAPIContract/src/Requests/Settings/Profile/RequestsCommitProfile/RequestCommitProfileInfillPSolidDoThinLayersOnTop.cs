/*
 * A MediatR command whose only payload is the ScopedId; there is no value field, unlike the update
 * requests, and the outcome is reported through BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsCommitProfile;

public record RequestCommitProfileInfillPSolidDoThinLayersOnTop(ScopedId Id) : IRequest<BaseResponse>;
