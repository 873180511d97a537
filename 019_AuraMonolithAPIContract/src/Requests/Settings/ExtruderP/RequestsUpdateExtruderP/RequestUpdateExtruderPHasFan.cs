/*
 * MediatR request pairing a ScopedId with a nullable bool, so true, false and null can all be
 * sent.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.ExtruderP.RequestsUpdateExtruderP;

public record RequestUpdateExtruderPHasFan(ScopedId Id, bool? Value) : IRequest<BaseResponse>;
