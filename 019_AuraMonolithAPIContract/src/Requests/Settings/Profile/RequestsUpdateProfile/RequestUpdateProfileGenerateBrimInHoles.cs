/*
 * Sends a ScopedId and a nullable bool through MediatR and gets a BaseResponse back.
 */
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
using Aura.API.Contract;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileGenerateBrimInHoles(ScopedId Id, bool? Value) : IRequest<BaseResponse>;
