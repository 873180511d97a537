/*
 * MediatR request pairing a ScopedId with a nullable int fan index, so null is a value callers may
 * send.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.ExtruderP.RequestsUpdateExtruderP;

public record RequestUpdateExtruderPFanIndex(ScopedId Id, int? Value) : IRequest<BaseResponse>;
