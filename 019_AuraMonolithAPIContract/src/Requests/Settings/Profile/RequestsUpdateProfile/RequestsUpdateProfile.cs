/*
 * Defines MediatR request messages that each pair a profile ScopedId with one new setting value,
 * typed as a nullable double, int or bool; sending any of them through MediatR yields a
 * BaseResponse.
 */
using Aura.API.Contract;
using MediatR;
using Aura.API.Contract.Internal.BaseResponse;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile
{
    /// <summary>
    /// As a record, two requests with equal Id and Value compare equal. The nullable double lets
    /// Value be a fraction or null.
    /// </summary>
    public record RequestUpdateProfileFiberTensionReleaseFraction(Aura.API.Contract.ScopedId Id, double? Value) : IRequest<BaseResponse>;

    /// <summary>
    /// Value is a nullable int, so only whole numbers or null fit.
    /// </summary>
    public record RequestUpdateProfileInfillPCellularFillDensity(Aura.API.Contract.ScopedId Id, int? Value) : IRequest<BaseResponse>;

    public record RequestUpdateProfileSupportInterfaceSpeed(Aura.API.Contract.ScopedId Id, int? Value) : IRequest<BaseResponse>;

    /// <summary>
    /// The nullable bool gives three states: true, false or null.
    /// </summary>
    public record RequestUpdateProfileGenerateOverhangInfill(Aura.API.Contract.ScopedId Id, bool? Value) : IRequest<BaseResponse>;

    public record RequestUpdateProfileFiberTensionLength(Aura.API.Contract.ScopedId Id, double? Value) : IRequest<BaseResponse>;

    public record RequestUpdateProfileDoCoastAtEnd(Aura.API.Contract.ScopedId Id, bool? Value) : IRequest<BaseResponse>;

    public record RequestUpdateProfileSupportAirGapTop(Aura.API.Contract.ScopedId Id, int? Value) : IRequest<BaseResponse>;

    public record RequestUpdateProfileDoWipeNozzle(Aura.API.Contract.ScopedId Id, bool? Value) : IRequest<BaseResponse>;

}
