/*
 * A MediatR request carrying a ScopedId and a nullable double Value; null is a legal value of the
 * record, and the reply is a BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileInfillFSolidEW(ScopedId Id, double? Value) : IRequest<BaseResponse>;
