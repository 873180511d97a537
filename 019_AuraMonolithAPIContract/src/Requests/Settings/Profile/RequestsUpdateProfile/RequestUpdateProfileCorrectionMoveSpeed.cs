/*
 * Carries a scoped profile id and a nullable double through MediatR, expecting a BaseResponse
 * back.
 */
using MediatR;
using FluentValidation;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.API.Contract;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileCorrectionMoveSpeed(ScopedId Id, double? Value) : IRequest<BaseResponse>;
