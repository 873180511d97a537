/*
 * Updates a global notification in three steps: read, change, write. The repository loads the
 * entity by id, the handler overwrites its message and showing window with the request's new
 * values, and the service persists it with UpdateAsync. Reads go through the repository and writes
 * through the service, so both are injected. The saved entity is mapped to a response through
 * DBRequestWorker.GR.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.GlobalNotifications;
using Aura.Monolith.API.Contract.Responses;
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Mappers;
using Aura.Monolith.Domain.Services.Entities;
using Aura.Util;
using MediatR;
using Aura.Monolith.Domain.Repositories;

namespace Aura.Monolith.Domain.Handlers.GlobalNotifications;

public class HandlerUpdateGlobalNotification: IRequestHandler<RequestUpdateGlobalNotification, BaseResponse<ResponseGlobalNotification>>
{
    private readonly IGlobalNotificationMapper _globalNotificationMapper;
    private readonly IGlobalNotificationServiceM _globalNotificationServiceM;
    private readonly IGlobalNotificationRepository _globalNotificationRepository;
    
    public HandlerUpdateGlobalNotification(
        IGlobalNotificationMapper globalNotificationMapper,
        IGlobalNotificationServiceM globalNotificationServiceM,
        IGlobalNotificationRepository globalNotificationRepository)
    {
        _globalNotificationMapper = globalNotificationMapper;
        _globalNotificationServiceM = globalNotificationServiceM;
        _globalNotificationRepository = globalNotificationRepository;
    }    
    
    public async Task<BaseResponse<ResponseGlobalNotification>> Handle(RequestUpdateGlobalNotification request, CancellationToken cancellationToken)
    {
        var res = await _globalNotificationRepository.ReadAsync(request.Id);
        // A failed read and a missing row both produce the same "Not found" failure, so callers
        // cannot tell a database error from an absent id.
        if (!res.IsOk() || res.Payload == null)
        {
            return new BaseResponse<ResponseGlobalNotification>(false, null, "Not found");
        }

        // All three fields are replaced outright, with the request's values written as given; any
        // field of the loaded entity not assigned here keeps its stored value.
        res.Payload.Message = request.NewMessage;
        res.Payload.StartShowing = request.NewStartShowing;
        res.Payload.EndShowing = request.NewEndShowing;
        
        // The entity loaded above is passed back with its edits, so its id and untouched fields go
        // to the service unchanged.
        var res2 = await _globalNotificationServiceM.UpdateAsync(res.Payload);

        // The update's status is not checked here; res2 and a closure mapping its payload go to
        // DBRequestWorker.GR.
        return DBRequestWorker.GR(res2, () => _globalNotificationMapper.Map(res2.Payload));
    }
}
