/*
 * Carries a ScopedId and a nullable double, and, being a record, compares equal by these two
 * values.
 */
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
using Aura.API.Contract;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileWipeTowerPosY(ScopedId Id, double? Value) : IRequest<BaseResponse>;
