/*
 * Reads statistics for several users in one repository call and maps each into a combined
 * response. The repository status is not copied. The handler decides success only by whether a
 * payload came back.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.UserStat;
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Mappers;

using MediatR;

namespace Aura.Printing.Domain.Handlers.UserStat
{
    public class HandlerReadUserStatByUserIds : IRequestHandler<RequestReadUserStatByUserIds, BaseResponse<ResponseUserStats>>
    {
        private readonly Repositories.IUserStatRepository _userStatRepository;
        private readonly IUserStatMapper _userStatMapper;

        public HandlerReadUserStatByUserIds(Repositories.IUserStatRepository userStatRepository, IUserStatMapper userStatMapper)
        {
            _userStatRepository = userStatRepository;
            _userStatMapper = userStatMapper;
        }
        public async Task<BaseResponse<ResponseUserStats>> Handle(RequestReadUserStatByUserIds request, CancellationToken cancellationToken)
        {
            var res = await _userStatRepository.ReadByUserIdsAsync(request.Ids);
            // The null-conditional operator also covers a null result object, not just a null
            // payload. The failure response carries no message.
            if (res?.Payload == null)
                return new BaseResponse<ResponseUserStats>(false, null);
            // Reports failure when the repository result has no payload, and Select is lazy,
            // so the mapping runs only when the response is enumerated.
            return new BaseResponse<ResponseUserStats>(true, new ResponseUserStats(res.Payload.Select(a => _userStatMapper.Map(a))));
        }
    }
}
