/*
 * MediatR request carrying a ScopedId and a nullable int Value, with a BaseResponse as the
 * handler's declared reply.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Composite.RequestsUpdateComposite;

public record RequestUpdateCompositeTemperatureWait(ScopedId Id, int? Value) : IRequest<BaseResponse>;
