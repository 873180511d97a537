/*
 * Deletes the composite with the request's id through CompositeService and reports the outcome as
 * a BaseResponse. If the service call throws, the result is success false with the exception's
 * message.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Composite;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Composite;

public class DeleteCompositeHandler : IRequestHandler<RequestDeleteComposite, BaseResponse>
{
    protected virtual CompositeService _compositeService { get; }

    /// <summary>
    /// Leaves the service null unless a subclass overrides the virtual property. Handle would then
    /// fail inside the try and return a failed response.
    /// </summary>
    protected DeleteCompositeHandler()
    {
    }

    public DeleteCompositeHandler(
        CompositeService compositeService
    )
    {
        _compositeService = compositeService;
    }

    public async Task<BaseResponse> Handle(RequestDeleteComposite request,
        CancellationToken cancellationToken)
    {
        try
        {
            // The cancellation token is not forwarded to the delete call.
            await _compositeService.DeleteAsync(request.Id);
            return new BaseResponse(true);
        }
        catch (Exception exception)
        {
            return new BaseResponse(false, exception.Message);
        }
    }

    public static class PrivateNames
    {
        public static string _compositeService => "_compositeService";
    }
}
