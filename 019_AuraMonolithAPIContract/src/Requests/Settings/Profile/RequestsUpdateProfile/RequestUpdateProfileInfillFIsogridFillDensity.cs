/*
 * MediatR request that sends a ScopedId with a nullable int Value, expecting a BaseResponse back.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;
public record RequestUpdateProfileInfillFIsogridFillDensity(ScopedId Id, int? Value) : IRequest<BaseResponse>;
