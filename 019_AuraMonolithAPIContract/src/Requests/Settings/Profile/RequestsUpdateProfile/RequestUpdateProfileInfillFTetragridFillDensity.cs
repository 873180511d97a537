/*
 * Pairs a scoped id with a nullable int; MediatR dispatches it to a handler returning
 * BaseResponse.
 */
using MediatR;
using FluentValidation;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.API.Contract;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileInfillFTetragridFillDensity(ScopedId Id, int? Value) : IRequest<BaseResponse>;
