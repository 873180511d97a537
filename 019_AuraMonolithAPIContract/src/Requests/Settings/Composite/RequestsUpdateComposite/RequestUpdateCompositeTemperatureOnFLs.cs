/*
 * Record-based MediatR request that sends a ScopedId plus a nullable int Value and is answered
 * with a BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Composite.RequestsUpdateComposite;

public record RequestUpdateCompositeTemperatureOnFLs(ScopedId Id, int? Value) : IRequest<BaseResponse>;
