/*
 * Declares eight MediatR request records, each answered with BaseResponse. All of them carry just
 * one ScopedId, so MediatR's dispatch by request type is the only thing that sends each to its own
 * handler.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Printer.RequestsCommitPrinter
{
    public record RequestCommitPrinterAdditionalRetract(ScopedId Id) : IRequest<BaseResponse>;
    public record RequestCommitPrinterBlocksBufferSize(ScopedId Id) : IRequest<BaseResponse>;
    public record RequestCommitPrinterHomeZPosition(ScopedId Id) : IRequest<BaseResponse>;
    public record RequestCommitPrinterUseRelativeExtrusionDistances(ScopedId Id) : IRequest<BaseResponse>;
    public record RequestCommitPrinterDefaultAccelerationX(ScopedId Id) : IRequest<BaseResponse>;
    public record RequestCommitPrinterZLiftOnToolchange(ScopedId Id) : IRequest<BaseResponse>;
    public record RequestCommitPrinterAreaSizeY(ScopedId Id) : IRequest<BaseResponse>;
    /// <summary>
    /// Differs from the records above only by type name, so a new setting needs another
    /// single-ScopedId record like these.
    /// </summary>
    public record RequestCommitPrinterEndGCode(ScopedId Id): IRequest<BaseResponse>;
}
