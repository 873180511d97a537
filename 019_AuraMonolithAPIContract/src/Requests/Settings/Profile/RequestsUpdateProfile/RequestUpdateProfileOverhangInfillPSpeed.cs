/*
 * Record sent through MediatR that holds a ScopedId and a nullable int. Handling it produces a
 * BaseResponse.
 */
using MediatR;
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileOverhangInfillPSpeed(ScopedId Id, int? Value) : IRequest<BaseResponse>;
