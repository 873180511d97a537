/*
 * MediatR request with a ScopedId and a nullable int value; sending it yields a BaseResponse from
 * its handler.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;

using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileInfillPCellularSpeed(ScopedId Id, int? Value) : IRequest<BaseResponse>;
