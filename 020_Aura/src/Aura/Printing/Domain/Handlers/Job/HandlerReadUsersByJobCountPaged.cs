/*
 * Forwards a company id, page size, page number and sort mode to the job repository's paged query
 * of users by job count.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Identity.API.Contract.Responses;
using Aura.Monolith.API.Contract.Requests.Job;
using Aura.Printing.Domain.Mappers;
using Aura.Printing.Domain.Repositories;
using MediatR;

namespace Aura.Printing.Domain.Handlers.Job
{
    public class HandlerReadUsersByJobCountPaged
        : IRequestHandler<RequestReadUsersByJobCountPaged, BaseResponse<ResponseUsers>>
    {
        private readonly IJobRepository _jobRepository;
        private readonly IJobMapper _jobMapper;
        private readonly Util.ICancellationService _cancellationService;

        public HandlerReadUsersByJobCountPaged(
            IJobRepository jobRepository,
            IJobMapper jobMapper,
            Util.ICancellationService cancellationService)
        {
            _jobRepository = jobRepository;
            _jobMapper = jobMapper;
            _cancellationService = cancellationService;
        }

        public async Task<BaseResponse<ResponseUsers>> Handle(
            RequestReadUsersByJobCountPaged request,
            CancellationToken cancellationToken)
        {
            // Page size is passed before page number here, and no cancellation token is given to
            // the call.
            await _jobRepository.ReadUsersByJobCountPaged(
                request.CompanyId,
                request.PageSize,
                request.Page,
                request.SortMode);

            return null!;
        }
    }
}
