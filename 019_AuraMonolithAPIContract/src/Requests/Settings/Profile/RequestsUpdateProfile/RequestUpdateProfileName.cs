/*
 * Unlike the other records here, its value is a plain string rather than a nullable struct;
 * MediatR expects a BaseResponse back.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileName(ScopedId Id, string Value) : IRequest<BaseResponse>;
