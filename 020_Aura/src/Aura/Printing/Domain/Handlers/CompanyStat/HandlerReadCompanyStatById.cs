/*
 * Answers a MediatR read request for one company's statistics by looking them up by company id in
 * the repository and passing the result to DBRequestWorker.GR along with a mapping into the
 * response contract.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.CompanyStat;
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Entities;
using Aura.Printing.Domain.Mappers;
using Aura.Printing.Domain.Repositories;
using MediatR;

namespace Aura.Printing.Domain.Handlers.CompanyStat;

public class HandlerReadCompanyStatById(ICompanyStatRepository companyStatRepository, ICompanyStatMapper companyStatMapper) : IRequestHandler<RequestReadCompanyStatById, BaseResponse<ResponseCompanyStat>>
{
    private readonly ICompanyStatRepository _companyStatRepository = companyStatRepository;
    private readonly ICompanyStatMapper _companyStatMapper = companyStatMapper;

    public async Task<BaseResponse<ResponseCompanyStat>> Handle(RequestReadCompanyStatById request, CancellationToken cancellationToken)
    {
        // The lookup goes by CompanyId, so one statistics record is found per company.
        var res = await _companyStatRepository.ReadByCompanyIdAsync(request.CompanyId);
     
        // The mapping is wrapped in a lambda, so _companyStatMapper.Map reads res.Payload only if
        // and when GR invokes it.
        return DBRequestWorker.GR<Entities.CompanyStat, ResponseCompanyStat>(res, () =>  _companyStatMapper.Map(res.Payload));

    }
}
