using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Printer.RequestsUpdatePrinter;

/// <summary>
/// Request to update the top most solid infill acceleration
/// </summary>
public record RequestUpdatePrinterTopMostSolidInfillAcceleration(ScopedId Id, int? Value) : IRequest<BaseResponse>;

/// <summary>
/// Request to update the top Intermediate solid infill acceleration
/// </summary>
public record RequestUpdatePrinterTopIntermediateSolidInfillAcceleration(ScopedId Id, int? Value) : IRequest<BaseResponse>;

/// <summary>
/// Request to update the bottom Intermediate solid infill acceleration
/// </summary>
public record RequestUpdatePrinterBottomIntermediateSolidInfillAcceleration(ScopedId Id, int? Value) : IRequest<BaseResponse>;

/// <summary>
/// Request to update the bottom most solid infill acceleration
/// </summary>
public record RequestUpdatePrinterBottomMostSolidInfillAcceleration(ScopedId Id, int? Value) : IRequest<BaseResponse>;

/// <summary>
/// Request to update the bridge solid infill acceleration
/// </summary>
public record RequestUpdatePrinterBridgeSolidInfillAcceleration(ScopedId Id, int? Value) : IRequest<BaseResponse>;

/// <summary>
/// Request to update the bottom solid infill acceleration
/// </summary>
public record RequestUpdatePrinterBottomSolidInfillAcceleration(ScopedId Id, int? Value) : IRequest<BaseResponse>;
