/*
 * MediatR request pairing a ScopedId with a nullable double Value. As a record, its members are
 * fixed once it is constructed.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Composite.RequestsUpdateComposite;

public record RequestUpdateCompositeRetractionLengthOnTravel(ScopedId Id, double? Value) : IRequest<BaseResponse>;
