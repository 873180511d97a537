/*
 * MediatR request holding a ScopedId and nullable double Value; its handler replies with a
 * BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;
public record RequestUpdateProfileFiberStartLength(ScopedId Id, double? Value) : IRequest<BaseResponse>;
