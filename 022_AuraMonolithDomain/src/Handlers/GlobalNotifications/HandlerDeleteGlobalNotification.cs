/*
 * Handles a MediatR request to delete one global notification by id. The result of the service's
 * DeleteByIdAsync goes straight to DBRequestWorker.GR, together with a closure that maps the
 * returned payload to a ResponseGlobalNotification.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.GlobalNotifications;
using Aura.Monolith.API.Contract.Responses;
using Aura.Monolith.Domain.Mappers;
using Aura.Monolith.Domain.Services;
using Aura.Monolith.Domain.Services.Entities;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.GlobalNotifications;

public class HandlerDeleteGlobalNotification: IRequestHandler<RequestDeleteGlobalNotification, BaseResponse<ResponseGlobalNotification>>
{
    private readonly IGlobalNotificationMapper _globalNotificationMapper;
    private readonly IGlobalNotificationServiceM _globalNotificationServiceM;
    
    public HandlerDeleteGlobalNotification(
        IGlobalNotificationMapper globalNotificationMapper,
        IGlobalNotificationServiceM globalNotificationServiceM)
    {
        _globalNotificationMapper = globalNotificationMapper;
        _globalNotificationServiceM = globalNotificationServiceM;
    }    
    
    public async Task<BaseResponse<ResponseGlobalNotification>> Handle(RequestDeleteGlobalNotification request, CancellationToken cancellationToken)
    {
        var res = await _globalNotificationServiceM.DeleteByIdAsync(request.Id);

        // No status or null-payload check comes before this call, unlike the create and read
        // handlers, so how a failed delete is reported is left to DBRequestWorker.GR.
        return DBRequestWorker.GR(res, () => _globalNotificationMapper.Map(res.Payload));
    }
}
