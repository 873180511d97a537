/*
 * Answers a MediatR request for the global notifications the repository treats as relevant,
 * mapping each entity to a response item. It is shaped like the read-all handler, and only the
 * repository call differs. A non-OK status or a null list fails, and an empty list produces an
 * empty collection.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.GlobalNotifications;
using Aura.Monolith.API.Contract.Responses;
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Mappers;
using Aura.Monolith.Domain.Repositories;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.GlobalNotifications;

public class HandlerReadAllRelevantGlobalNotifications: IRequestHandler<RequestReadAllRelevantGlobalNotifications, BaseResponse<ResponseGlobalNotifications>>
{
    private readonly IGlobalNotificationRepository _globalNotificationRepository;
    private readonly IGlobalNotificationMapper _globalNotificationMapper;
    
    public HandlerReadAllRelevantGlobalNotifications(
        IGlobalNotificationRepository globalNotificationRepository,
        IGlobalNotificationMapper globalNotificationMapper)
    {
        _globalNotificationRepository = globalNotificationRepository;
        _globalNotificationMapper = globalNotificationMapper;
    }    
    
    public async Task<BaseResponse<ResponseGlobalNotifications>> Handle(RequestReadAllRelevantGlobalNotifications request, CancellationToken cancellationToken)
    {
        // Which notifications count as relevant is decided inside ReadAllRelevantAsync; this
        // handler adds no filtering of its own.
        var res = await _globalNotificationRepository.ReadAllRelevantAsync();
        if (res.Status != Aura.Util.DbRequestStatus.OK || res.Payload == null)
        {
            return new BaseResponse<ResponseGlobalNotifications>(false, null);
        }

        // Select is deferred, so each entity is mapped only when this sequence is enumerated.
        var ret = new ResponseGlobalNotifications(res.Payload.Select((GlobalNotification gn) => _globalNotificationMapper.Map(gn)));
        return DBRequestWorker.GR(res, () => ret);
    }
}
