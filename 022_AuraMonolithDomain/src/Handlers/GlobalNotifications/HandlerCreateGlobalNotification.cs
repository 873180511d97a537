/*
 * Handles a MediatR request to create a global notification. It builds GlobalNotificationData from
 * the outer request's message and showing window plus the inner request's user id, and stores it
 * through the service's CreateAsync. The stored entity is then turned into a
 * ResponseGlobalNotification by the mapper.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.GlobalNotifications;
using Aura.Monolith.API.Contract.Responses;
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Mappers;
using Aura.Monolith.Domain.Services;
using Aura.Monolith.Domain.Services.Entities;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.GlobalNotifications;

public class HandlerCreateGlobalNotification: IRequestHandler<RequestCreateGlobalNotificationInner, BaseResponse<ResponseGlobalNotification>>
{
    private readonly IGlobalNotificationMapper _globalNotificationMapper;
    private readonly IGlobalNotificationServiceM _globalNotificationServiceM;
    
    public HandlerCreateGlobalNotification(
        IGlobalNotificationMapper globalNotificationMapper,
        IGlobalNotificationServiceM globalNotificationServiceM)
    {
        _globalNotificationMapper = globalNotificationMapper;
        _globalNotificationServiceM = globalNotificationServiceM;
    }    
    
    public async Task<BaseResponse<ResponseGlobalNotification>> Handle(RequestCreateGlobalNotificationInner request, CancellationToken cancellationToken)
    {
        // Message, StartShowing and EndShowing are read from the wrapped Outer request, while the
        // user id is read from the inner request itself.
        var res = await _globalNotificationServiceM.CreateAsync(new GlobalNotificationData(request.Outer.Message, request.UserId, 
            request.Outer.StartShowing, request.Outer.EndShowing));
        // A non-OK status and an OK status with no payload are both failures with null data, so
        // the mapper below never receives a null entity.
        if (res.Status != Aura.Util.DbRequestStatus.OK || res.Payload == null)
        {
            return new BaseResponse<ResponseGlobalNotification>(false, null);
        }

        // Reached only with an OK status and a non-null payload; the result and a closure that
        // maps its payload are handed to DBRequestWorker.GR.
        return DBRequestWorker.GR(res, () => _globalNotificationMapper.Map(res.Payload));
    }
}
