/*
 * Holds nine MediatR handlers, one for each ExtruderC field: Name, OffsetX, OffsetY, OffsetZ,
 * HasFan, FiberRestartLength, HeatupSpeed, NozzleContactRadius and NozzleContactRadiusExtended.
 * Each reads only the request's Id and calls the matching Commit method on ExtruderCService, which
 * does the work. The handler only turns the outcome into a BaseResponse: true on success, or false
 * with the exception's message. All nine share one shape: a virtual service property, a protected
 * empty constructor, a public constructor taking the service, and a PrivateNames class.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.ExtruderC.RequestsCommitExtruderC;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.ExtruderC.CommitExtruderCHandlers;

/// <summary>
/// Commits the Name field for the given id. Only request.Id is read, so the committed value is
/// decided inside ExtruderCService.
/// </summary>
public class CommitExtruderCNameHandler : IRequestHandler<RequestCommitExtruderCName, BaseResponse>
{
    protected virtual ExtruderCService _extruderCService { get; }

    /// <summary>
    /// For subclasses only. Unless the virtual property is overridden, the service is null, and
    /// Handle returns the caught NullReferenceException as a failure.
    /// </summary>
    protected CommitExtruderCNameHandler()
    {
    }

    /// <summary>
    /// Every Handle call uses the service passed here. A null argument is stored as is.
    /// </summary>
    public CommitExtruderCNameHandler(
        ExtruderCService extruderCService
    )
    {
        _extruderCService = extruderCService;
    }

    public async Task<BaseResponse> Handle(RequestCommitExtruderCName request,
        CancellationToken cancellationToken)
    {
        try
        {
            // The cancellation token is not forwarded to the service call.
            await _extruderCService.CommitNameAsync(request.Id);
            return new BaseResponse(true);
        }
        catch (Exception exception)
        {
            // Any exception from the commit ends here, so callers get a failed BaseResponse
            // instead of a thrown exception.
            return new BaseResponse(false, exception.Message);
        }
    }

    /// <summary>
    /// The string must equal the property name exactly; renaming _extruderCService means updating
    /// it here as well.
    /// </summary>
    public static class PrivateNames
    {
        public static string _extruderCService => "_extruderCService";
    }
}

/// <summary>
/// Same flow as the Name handler, committing OffsetX for the given id.
/// </summary>
public class CommitExtruderCOffsetXHandler : IRequestHandler<RequestCommitExtruderCOffsetX, BaseResponse>
{
    protected virtual ExtruderCService _extruderCService { get; }

    protected CommitExtruderCOffsetXHandler()
    {
    }

    public CommitExtruderCOffsetXHandler(
        ExtruderCService extruderCService
    )
    {
        _extruderCService = extruderCService;
    }

    public async Task<BaseResponse> Handle(RequestCommitExtruderCOffsetX request,
        CancellationToken cancellationToken)
    {
        try
        {
            // Only CommitOffsetXAsync is called here; Y and Z are committed through their own
            // requests and handlers.
            await _extruderCService.CommitOffsetXAsync(request.Id);
            return new BaseResponse(true);
        }
        catch (Exception exception)
        {
            return new BaseResponse(false, exception.Message);
        }
    }

    public static class PrivateNames
    {
        public static string _extruderCService => "_extruderCService";
    }
}

/// <summary>
/// Commits OffsetY through CommitOffsetYAsync and is otherwise identical to the OffsetX handler.
/// </summary>
public class CommitExtruderCOffsetYHandler : IRequestHandler<RequestCommitExtruderCOffsetY, BaseResponse>
{
    protected virtual ExtruderCService _extruderCService { get; }

    protected CommitExtruderCOffsetYHandler()
    {
    }

    public CommitExtruderCOffsetYHandler(
        ExtruderCService extruderCService
    )
    {
        _extruderCService = extruderCService;
    }

    public async Task<BaseResponse> Handle(RequestCommitExtruderCOffsetY request,
        CancellationToken cancellationToken)
    {
        try
        {
            // Only the id is passed, as in the other axis handlers.
            await _extruderCService.CommitOffsetYAsync(request.Id);
            return new BaseResponse(true);
        }
        catch (Exception exception)
        {
            return new BaseResponse(false, exception.Message);
        }
    }

    public static class PrivateNames
    {
        public static string _extruderCService => "_extruderCService";
    }
}

/// <summary>
/// Commits OffsetZ for the given id through CommitOffsetZAsync.
/// </summary>
public class CommitExtruderCOffsetZHandler : IRequestHandler<RequestCommitExtruderCOffsetZ, BaseResponse>
{
    protected virtual ExtruderCService _extruderCService { get; }

    protected CommitExtruderCOffsetZHandler()
    {
    }

    public CommitExtruderCOffsetZHandler(
        ExtruderCService extruderCService
    )
    {
        _extruderCService = extruderCService;
    }

    public async Task<BaseResponse> Handle(RequestCommitExtruderCOffsetZ request,
        CancellationToken cancellationToken)
    {
        try
        {
            await _extruderCService.CommitOffsetZAsync(request.Id);
            return new BaseResponse(true);
        }
        catch (Exception exception)
        {
            // The failure carries only the exception's message, with no data.
            return new BaseResponse(false, exception.Message);
        }
    }

    public static class PrivateNames
    {
        public static string _extruderCService => "_extruderCService";
    }
}

/// <summary>
/// Commits the HasFan flag for the given id through CommitHasFanAsync.
/// </summary>
public class CommitExtruderCHasFanHandler : IRequestHandler<RequestCommitExtruderCHasFan, BaseResponse>
{
    protected virtual ExtruderCService _extruderCService { get; }

    protected CommitExtruderCHasFanHandler()
    {
    }

    public CommitExtruderCHasFanHandler(
        ExtruderCService extruderCService
    )
    {
        _extruderCService = extruderCService;
    }

    public async Task<BaseResponse> Handle(RequestCommitExtruderCHasFan request,
        CancellationToken cancellationToken)
    {
        try
        {
            await _extruderCService.CommitHasFanAsync(request.Id);
            return new BaseResponse(true);
        }
        catch (Exception exception)
        {
            return new BaseResponse(false, exception.Message);
        }
    }

    public static class PrivateNames
    {
        public static string _extruderCService => "_extruderCService";
    }
}

/// <summary>
/// Commits FiberRestartLength for the given id through CommitFiberRestartLengthAsync.
/// </summary>
public class CommitExtruderCFiberRestartLengthHandler : IRequestHandler<RequestCommitExtruderCFiberRestartLength, BaseResponse>
{
    protected virtual ExtruderCService _extruderCService { get; }

    protected CommitExtruderCFiberRestartLengthHandler()
    {
    }

    public CommitExtruderCFiberRestartLengthHandler(
        ExtruderCService extruderCService
    )
    {
        _extruderCService = extruderCService;
    }

    public async Task<BaseResponse> Handle(RequestCommitExtruderCFiberRestartLength request,
        CancellationToken cancellationToken)
    {
        try
        {
            await _extruderCService.CommitFiberRestartLengthAsync(request.Id);
            return new BaseResponse(true);
        }
        catch (Exception exception)
        {
            return new BaseResponse(false, exception.Message);
        }
    }

    public static class PrivateNames
    {
        public static string _extruderCService => "_extruderCService";
    }
}

/// <summary>
/// Commits HeatupSpeed for the given id through CommitHeatupSpeedAsync.
/// </summary>
public class CommitExtruderCHeatupSpeedHandler : IRequestHandler<RequestCommitExtruderCHeatupSpeed, BaseResponse>
{
    protected virtual ExtruderCService _extruderCService { get; }

    protected CommitExtruderCHeatupSpeedHandler()
    {
    }

    public CommitExtruderCHeatupSpeedHandler(
        ExtruderCService extruderCService
    )
    {
        _extruderCService = extruderCService;
    }

    public async Task<BaseResponse> Handle(RequestCommitExtruderCHeatupSpeed request,
        CancellationToken cancellationToken)
    {
        try
        {
            await _extruderCService.CommitHeatupSpeedAsync(request.Id);
            return new BaseResponse(true);
        }
        catch (Exception exception)
        {
            return new BaseResponse(false, exception.Message);
        }
    }

    public static class PrivateNames
    {
        public static string _extruderCService => "_extruderCService";
    }
}

/// <summary>
/// Commits NozzleContactRadius through CommitNozzleContactRadiusAsync, without touching the
/// extended variant handled below.
/// </summary>
public class CommitExtruderCNozzleContactRadiusHandler : IRequestHandler<RequestCommitExtruderCNozzleContactRadius, BaseResponse>
{
    protected virtual ExtruderCService _extruderCService { get; }

    protected CommitExtruderCNozzleContactRadiusHandler()
    {
    }

    public CommitExtruderCNozzleContactRadiusHandler(
        ExtruderCService extruderCService
    )
    {
        _extruderCService = extruderCService;
    }

    public async Task<BaseResponse> Handle(RequestCommitExtruderCNozzleContactRadius request,
        CancellationToken cancellationToken)
    {
        try
        {
            await _extruderCService.CommitNozzleContactRadiusAsync(request.Id);
            return new BaseResponse(true);
        }
        catch (Exception exception)
        {
            return new BaseResponse(false, exception.Message);
        }
    }

    public static class PrivateNames
    {
        public static string _extruderCService => "_extruderCService";
    }
}

/// <summary>
/// Commits NozzleContactRadiusExtended, which has its own request and service method separate from
/// NozzleContactRadius.
/// </summary>
public class CommitExtruderCNozzleContactRadiusExtendedHandler : IRequestHandler<RequestCommitExtruderCNozzleContactRadiusExtended, BaseResponse>
{
    protected virtual ExtruderCService _extruderCService { get; }

    protected CommitExtruderCNozzleContactRadiusExtendedHandler()
    {
    }

    public CommitExtruderCNozzleContactRadiusExtendedHandler(
        ExtruderCService extruderCService
    )
    {
        _extruderCService = extruderCService;
    }

    public async Task<BaseResponse> Handle(RequestCommitExtruderCNozzleContactRadiusExtended request,
        CancellationToken cancellationToken)
    {
        try
        {
            // As in every handler here, success is reported as soon as the service call completes
            // without throwing.
            await _extruderCService.CommitNozzleContactRadiusExtendedAsync(request.Id);
            return new BaseResponse(true);
        }
        catch (Exception exception)
        {
            return new BaseResponse(false, exception.Message);
        }
    }

    public static class PrivateNames
    {
        public static string _extruderCService => "_extruderCService";
    }
}
