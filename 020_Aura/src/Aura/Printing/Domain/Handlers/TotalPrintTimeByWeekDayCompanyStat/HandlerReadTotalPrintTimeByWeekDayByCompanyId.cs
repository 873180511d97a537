/*
 * Reads a company's print time statistics grouped by weekday and maps them into a response. Unlike
 * the handlers that check a status object, this one treats any return from the repository as
 * success. It turns any thrown exception into a failed response that carries the exception
 * message.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.CompanyStat;
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Mappers;
using MediatR;

namespace Aura.Printing.Domain.Handlers.TotalPrintTimeByWeekDayCompanyStat
{
    public class HandlerReadTotalPrintTimeByWeekDayByCompanyId : IRequestHandler<RequestReadTotalPrintTimeByWeekDayCompanyStatByCompanyId, BaseResponse<ResponseTotalPrintTimeByWeekDayCompanyStat>>
    {
        private readonly Repositories.ITotalPrintTimeByWeekDayCompanyStatRepository _repo;
        private readonly ITotalPrintTimeByWeekDayCompanyStatMapper _mapper;

        public HandlerReadTotalPrintTimeByWeekDayByCompanyId(
            Repositories.ITotalPrintTimeByWeekDayCompanyStatRepository repo,
            ITotalPrintTimeByWeekDayCompanyStatMapper mapper
            )
        {
            _repo = repo;
            _mapper = mapper;
        }

        public async Task<BaseResponse<ResponseTotalPrintTimeByWeekDayCompanyStat>> Handle(RequestReadTotalPrintTimeByWeekDayCompanyStatByCompanyId request, CancellationToken cancellationToken)
        {
            try 
            { 
                // The repository result goes to the mapper without a status or null check, so
                // success here means only that nothing threw.
                var res = await _repo.ReadByCompanyIdAsync(request.CompanyId);
                return new BaseResponse<ResponseTotalPrintTimeByWeekDayCompanyStat>(true, _mapper.Map(res));
            }
            catch (Exception ex)
            {
                // The exception message is sent back as the response message. Nothing is logged at
                // this point.
                return new BaseResponse<ResponseTotalPrintTimeByWeekDayCompanyStat>(false, null, ex.Message);
            }
        }
    }
}
