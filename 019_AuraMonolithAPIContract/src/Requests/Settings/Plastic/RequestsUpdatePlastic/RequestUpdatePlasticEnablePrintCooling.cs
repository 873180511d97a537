/*
 * MediatR request carrying a ScopedId and a nullable bool value, so a handler can tell true, false
 * and null apart, answered by a BaseResponse.
 */
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
using Aura.API.Contract;

namespace Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsUpdatePlastic;

public record RequestUpdatePlasticEnablePrintCooling(ScopedId Id, bool? Value) : IRequest<BaseResponse>;
