/*
 * Immutable MediatR request that holds a ScopedId and a nullable bool and expects a BaseResponse
 * reply.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileIsBelmetoApproved(ScopedId Id, bool? Value) : IRequest<BaseResponse>;
