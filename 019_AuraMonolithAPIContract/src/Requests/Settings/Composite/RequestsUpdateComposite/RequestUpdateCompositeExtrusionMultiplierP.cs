/*
 * Sends a scoped id and a nullable double to a MediatR handler, which returns a BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Composite.RequestsUpdateComposite;

public record RequestUpdateCompositeExtrusionMultiplierP(ScopedId Id, double? Value) : IRequest<BaseResponse>;
