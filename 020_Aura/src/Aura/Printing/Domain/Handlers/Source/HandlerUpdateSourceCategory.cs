/*
 * Moves a source into another group, or out of any group when the new GroupId is null, and keeps
 * each group's FileCount in step. The source is read first to capture its current group, and the
 * move is made through ISourceServiceM.UpdateGroupAsync. Only after that are the old group's count
 * lowered and the new group's count raised through ISourceGroupServiceM. A group missing at either
 * end is skipped, and the returned result is built from the move alone.
 */
using Aura.API.Contract.Internal;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.API.Contract;
using Aura.Monolith.API.Contract.Requests.Source;
using Aura.Monolith.API.Contract.Responses;
using MediatR;
using Aura.Printing.Domain.Entities;
using Aura.Printing.Domain.Mappers;
using Aura.Printing.Domain.Services.Entities;
using Aura.Printing.Domain.Repositories;

namespace Aura.Printing.Domain.Handlers.Source;

public class HandlerUpdateSourceCategory : IRequestHandler<RequestUpdateSourceSourceGroup, BaseResponse<ResponseSource>>
{
    private readonly ISourceMapper _sourceMapper;
    private readonly ISourceServiceM _sourceService;
    private readonly ISourceGroupRepository _sourceGroupRepository;
    private readonly ISourceGroupServiceM _sourceGroupService;
    private readonly ISourceRepository _sourceRepository;

    public HandlerUpdateSourceCategory(ISourceMapper sourceMapper, ISourceServiceM sourceService, ISourceGroupRepository sourceGroupRepository, ISourceGroupServiceM sourceGroupService, ISourceRepository sourceRepository)
    {
        _sourceMapper = sourceMapper;
        _sourceService = sourceService;
        _sourceGroupRepository = sourceGroupRepository;
        _sourceGroupService = sourceGroupService;
        _sourceRepository = sourceRepository;
    }

    public async Task<BaseResponse<ResponseSource>> Handle(RequestUpdateSourceSourceGroup request, CancellationToken cancellationToken)
    {
        var readlSourceRes = await _sourceRepository.ReadAsync(request.Id, cancellationToken);
        // A failed read or a null payload returns failure with no message, before anything is
        // changed.
        if (!readlSourceRes.IsOk() || readlSourceRes.Payload == null)
        {
            return new BaseResponse<ResponseSource>(false, null);
        }
        // The old group id is captured before UpdateGroupAsync runs, so that group can still be
        // found for the decrement below.
        var oldGroupId = readlSourceRes.Payload.GroupId;
        // The result of the move is kept and returned through GR below, even if a group
        // lookup after it fails.
        var updateRes = await _sourceService.UpdateGroupAsync(request.Id, request.GroupId);
        var res = updateRes;
        if (!updateRes.IsOk())
        {
            return new BaseResponse<ResponseSource>(false, null);
        }
        // A source that had no group has no count to lower. For example, moving from group A with
        // FileCount 5 to group B with FileCount 2 leaves A at 4 and B at 3. Moving the same source
        // to null afterwards only lowers B, back to 2.
        if (oldGroupId != null)
        {
            var readOldSourceMaterialGroupRes = await _sourceGroupRepository.ReadByIdAsync((Guid)oldGroupId, cancellationToken);
            if (readOldSourceMaterialGroupRes.IsOk() && readOldSourceMaterialGroupRes.Payload != null)
            {
                var readlOldSourceGroup = readOldSourceMaterialGroupRes.Payload;
                // Decremented only after the move itself has succeeded.
                readlOldSourceGroup.FileCount--;
                await _sourceGroupService.UpdategAsync(readlOldSourceGroup);
            }
        }
        // If the new GroupId equals the old one, both branches run, so the count drops by one and
        // rises by one and ends where it started.
        if (request.GroupId != null)
        {
            var readNewSourceMaterialGroupRes = await _sourceGroupRepository.ReadByIdAsync((Guid)request.GroupId, cancellationToken);
            if (readNewSourceMaterialGroupRes.IsOk() && readNewSourceMaterialGroupRes.Payload != null)
            {
                var readlNewSourceGroup = readNewSourceMaterialGroupRes.Payload!;
                readlNewSourceGroup.FileCount++;
                await _sourceGroupService.UpdategAsync(readlNewSourceGroup);
            }
        }
        return DBRequestWorker.GR(res, () =>
        {
            return _sourceMapper.Map(res.Payload!);
        });
    }
}
