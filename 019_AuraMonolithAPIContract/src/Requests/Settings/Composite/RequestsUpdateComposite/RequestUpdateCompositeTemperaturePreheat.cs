/*
 * MediatR request pairing a ScopedId with a nullable int, so a request can be sent with no Value;
 * the handler replies with a BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Composite.RequestsUpdateComposite;

public record RequestUpdateCompositeTemperaturePreheat(ScopedId Id, int? Value) : IRequest<BaseResponse>;
