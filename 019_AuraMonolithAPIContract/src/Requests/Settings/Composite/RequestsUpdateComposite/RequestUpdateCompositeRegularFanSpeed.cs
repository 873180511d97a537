/*
 * MediatR request pairing a ScopedId with a nullable int Value, so fractional values cannot be
 * expressed here.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Composite.RequestsUpdateComposite;

public record RequestUpdateCompositeRegularFanSpeed(ScopedId Id, int? Value) : IRequest<BaseResponse>;
