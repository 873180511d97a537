/*
 * Record-based MediatR request with a ScopedId as its sole field; the handler's reply type is a
 * BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Composite.RequestsCommitComposite;

public record RequestCommitCompositeChamberTemperature(ScopedId Id) : IRequest<BaseResponse>;
