/*
 * A MediatR request asking a handler to commit the composite ZHopF pause adhesion setting for a
 * ScopedId.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace
    Aura.Monolith.API.Contract.Requests.Settings.Composite.RequestsCommitComposite;

public record RequestCommitCompositeZHopFPauseAdhesion(ScopedId Id) :
    IRequest<BaseResponse>;
