/*
 * MediatR request carrying a ScopedId and the profile's end G-code text, which may be null.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;
public record RequestUpdateProfileEndGCode(ScopedId Id, string? Value) : IRequest<BaseResponse>;
