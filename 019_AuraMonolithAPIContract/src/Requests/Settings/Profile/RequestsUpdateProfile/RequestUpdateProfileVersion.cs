/*
 * Unlike the nullable sibling requests, this MediatR request's int Value is required and can never
 * be null.
 */
using MediatR;
using FluentValidation;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.API.Contract;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileVersion(ScopedId Id, int Value) : IRequest<BaseResponse>;
