/*
 * Carries a scoped id and a string value as a MediatR request that yields a BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Composite.RequestsUpdateComposite;

public record RequestUpdateCompositeFiberManufacturer(ScopedId Id, string Value) : IRequest<BaseResponse>;
