/*
 * Carries a scoped id and a nullable double as a MediatR request whose reply is a BaseResponse.
 */
using MediatR;
using FluentValidation;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.API.Contract;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileInfillPCellularEWCoeff(ScopedId Id, double? Value) : IRequest<BaseResponse>;
