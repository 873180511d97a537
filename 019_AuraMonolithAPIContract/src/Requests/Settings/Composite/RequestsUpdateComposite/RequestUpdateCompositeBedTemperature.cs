using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Composite.RequestsUpdateComposite;

/// <summary>
/// Updates the bed temperature of a composite.
/// </summary>
/// <param name="Id">The ID of the composite.</param>
/// <param name="Value">The value to set.</param>
public record RequestUpdateCompositeBedTemperature(ScopedId Id, int? Value) : IRequest<BaseResponse>;
