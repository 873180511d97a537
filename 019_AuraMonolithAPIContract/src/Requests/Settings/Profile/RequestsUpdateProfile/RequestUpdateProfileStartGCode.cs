/*
 * Carries a scoped id and a string value as a MediatR request answered with BaseResponse.
 */
using MediatR;
using FluentValidation;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.API.Contract;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileStartGCode(ScopedId Id, string Value) : IRequest<BaseResponse>;
