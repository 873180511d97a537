/*
 * Reads the statistics for one user by user id and maps them into the response. Success and the
 * payload both follow the repository result, and the mapper runs inside a deferred call to the
 * shared response helper.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.UserStat;
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Mappers;

using MediatR;

namespace Aura.Printing.Domain.Handlers.UserStat
{
    public class HandlerReadUserStatByUserId : IRequestHandler<RequestReadUserStatByUserId, BaseResponse<ResponseUserStat>>
    {
        private readonly Repositories.IUserStatRepository _userStatRepository;
        private readonly IUserStatMapper _userStatMapper;

        public HandlerReadUserStatByUserId(Repositories.IUserStatRepository userStatRepository, IUserStatMapper userStatMapper)
        {
            _userStatRepository = userStatRepository;
            _userStatMapper = userStatMapper;
        }
        public async Task<BaseResponse<ResponseUserStat>> Handle(RequestReadUserStatByUserId request, CancellationToken cancellationToken)
        {
            // The cancellation token is not passed here, so this read depends only on the user id.
            var res = await _userStatRepository.ReadByUserIdAsync(request.UserId);
            return DBRequestWorker.GR(res, () =>
            {
                return _userStatMapper.Map(res.Payload);
            });
        }
    }
}
