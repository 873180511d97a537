/*
 * Unlike the temperature updates, Value is a non-nullable int here, so every request must carry a
 * number, answered with a BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Composite.RequestsUpdateComposite;

public record RequestUpdateCompositeVersion(ScopedId Id, int Value) : IRequest<BaseResponse>;
