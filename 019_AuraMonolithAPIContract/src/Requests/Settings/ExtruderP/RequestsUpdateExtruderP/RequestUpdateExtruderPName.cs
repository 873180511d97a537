/*
 * MediatR request pairing a ScopedId with a nullable string name; the record itself does no
 * validation.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.ExtruderP.RequestsUpdateExtruderP;

public record RequestUpdateExtruderPName(ScopedId Id, string? Value) : IRequest<BaseResponse>;
