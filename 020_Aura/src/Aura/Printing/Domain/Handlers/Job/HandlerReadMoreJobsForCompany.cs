/*
 * Reads one page of a company's jobs. The handler copies the company id, and the page, page size,
 * sort field and sort mode from the request's nested outer parts, into query additions. It passes
 * these, the request's NeedFields and the cancellation service's token to the repository, then
 * maps each returned job through the job mapper.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Job;
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Mappers;
using Aura.Printing.Domain.Repositories;
using MediatR;

namespace Aura.Printing.Domain.Handlers.Job
{
    /// <summary>
    /// Reads one page of a company's jobs, with paging and sorting taken from the outer request's
    /// outer part.
    /// </summary>
    public class HandlerReadMoreJobsForCompany
        : IRequestHandler<RequestReadMoreForCompanyInner, BaseResponse<ResponseJobs>>
    {
        private readonly IJobRepository _jobRepository;
        /// <summary>
        /// The repository call uses this token, and the cancellationToken that Handle receives goes
        /// unused.
        /// </summary>
        private readonly Util.ICancellationService _cancellationService;
        private readonly IJobMapper _jobMapper;

        public HandlerReadMoreJobsForCompany(
            IJobRepository jobRepository,
            Util.ICancellationService cancellationService,
            IJobMapper jobMapper)
        {
            _jobRepository = jobRepository;
            _cancellationService = cancellationService;
            _jobMapper = jobMapper;
        }

        public async Task<BaseResponse<ResponseJobs>> Handle(
            RequestReadMoreForCompanyInner request,
            CancellationToken cancellationToken)
        {
            // Takes the same query additions as the printer read, and NeedFields comes before the
            // service token.
            var jobs = await _jobRepository.ReadByIdCompanyAsync(
                request.Outer.CompanyId,
                new JobQueryAdditions
                {
                    Page = request.Outer.Outer.Page,
                    PageSize = request.Outer.Outer.PageSize,
                    SortBy = request.Outer.Outer.SortBy,
                    SortMode = request.Outer.Outer.SortMode
                },
                request.NeedFields,
                _cancellationService.CancellationToken);

            // Mapping sits inside a lambda and Select is lazy. Each job is mapped only when the
            // lambda runs and the resulting sequence is enumerated, so a mapper fault surfaces at
            // that point and not here.
            return DBRequestWorker.GR(
                jobs,
                () => new ResponseJobs(
                    jobs.Payload!.Select(
                        a => _jobMapper.Map(a))));
        }
    }
}
