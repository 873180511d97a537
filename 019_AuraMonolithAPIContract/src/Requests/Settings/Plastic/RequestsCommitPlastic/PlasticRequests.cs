/*
 * Declares ten MediatR request messages, each a record that carries only a ScopedId and expects a
 * BaseResponse back. The types differ only in name, and MediatR picks a handler by request type,
 * so the type alone decides which handler runs.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsCommitPlastic
{
    /// <summary>
    /// As positional records, two requests built from equal ScopedId values compare equal and share
    /// a hash code, if ScopedId itself compares by value.
    /// </summary>
    public record RequestCommitPlasticDescription(ScopedId Id) : IRequest<BaseResponse>;

    public record RequestCommitPlasticLayerTimeForMaxCooling(ScopedId Id) : IRequest<BaseResponse>;

    public record RequestCommitPlasticEnableSlowDownAtShortPrintTimeLayer(ScopedId Id) : IRequest<BaseResponse>;

    public record RequestCommitPlasticMinPrintSpeedForSlowDownAtShortPrintTimeLayer(ScopedId Id) : IRequest<BaseResponse>;

    public record RequestCommitPlasticTemperaturePrint(ScopedId Id) : IRequest<BaseResponse>;

    public record RequestCommitPlasticSpoolWeight(ScopedId Id) : IRequest<BaseResponse>;

    public record RequestCommitPlasticExtrusionSpeedP(ScopedId Id) : IRequest<BaseResponse>;

    public record RequestCommitPlasticBedTemperatureOnFLs(ScopedId Id) : IRequest<BaseResponse>;

    public record RequestCommitPlasticName(ScopedId Id) : IRequest<BaseResponse>;

    /// <summary>
    /// Like the others, this carries no setting value; only the Id travels with the request.
    /// </summary>
    public record RequestCommitPlasticMaximumFanSpeed(ScopedId Id) : IRequest<BaseResponse>;

}
