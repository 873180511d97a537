/*
 * Carries a ScopedId and a nullable int Value as a MediatR request that is answered with a
 * BaseResponse.
 */
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
using Aura.API.Contract;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileInfillFAnisogridFillDensity(ScopedId Id, int? Value) : IRequest<BaseResponse>;
