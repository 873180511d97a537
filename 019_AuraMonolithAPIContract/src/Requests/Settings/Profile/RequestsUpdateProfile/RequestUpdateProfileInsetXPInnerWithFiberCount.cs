/*
 * Bundles a scoped id with a nullable int into a MediatR request that yields a BaseResponse.
 */
using MediatR;
using FluentValidation;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.API.Contract;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileInsetXPInnerWithFiberCount(ScopedId Id, int? Value) : IRequest<BaseResponse>;
