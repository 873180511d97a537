/*
 * A MediatR request that asks a handler to commit the composite temperature OnFLs setting
 * identified by Id.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace
    Aura.Monolith.API.Contract.Requests.Settings.Composite.RequestsCommitComposite;

public record RequestCommitCompositeTemperatureOnFLs(ScopedId Id) :
    IRequest<BaseResponse>;
